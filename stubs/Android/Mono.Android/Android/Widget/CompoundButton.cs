// Stand-in for Android.Widget.CompoundButton (Mono.Android): a two-state button; a click toggles it
// and every change of Checked raises CheckedChange.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        /// <summary>
        /// Ignores attrs, so an android:checked attribute has no effect here, unlike Android.
        /// </summary>
        protected CompoundButton(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.ChildChecked(this, value);
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal override void Describe(Host.ViewInfo info)
        {
            base.Describe(info);
            info.Checked = isChecked;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) => IsChecked = isChecked;

            public bool IsChecked { get; }
        }
    }
}
