// Stand-in for Android.Widget.Spinner (Mono.Android): a drop-down list; the host picks an item.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context) : base(context)
        {
            Clickable = true;
        }

        /// <summary>
        /// Drops attrs; Android applies layout attributes such as android:entries.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public void SetSelection(int position, bool animate) => SetSelection(position);

        internal override void Pick(int position)
        {
            SetSelection(position);
            NotifySelection();
        }
    }
}
