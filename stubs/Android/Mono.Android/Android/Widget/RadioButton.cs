// Stand-in for Android.Widget.RadioButton (Mono.Android): a click checks it; it does not uncheck.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }
}
