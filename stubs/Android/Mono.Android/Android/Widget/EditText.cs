// Stand-in for Android.Widget.EditText (Mono.Android): an editable, focusable text view; the host
// types into it.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }

        /// <summary>
        /// Ignores attrs, which Android applies, such as text or inputType.
        /// </summary>
        public EditText(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public void SetSelection(int index) => SetSelectionInternal(index, index);

        public void SetSelection(int start, int stop) => SetSelectionInternal(start, stop);

        internal override void Tap()
        {
            RequestFocus();
            PerformClick();
        }

        internal override void Describe(Host.ViewInfo info)
        {
            base.Describe(info);
            info.Editable = true;
        }
    }
}
