// Stand-in for Android.Widget.RadioGroup (Mono.Android): keeps one of its radio buttons checked.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        bool updating;

        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Check(int id)
        {
            if (id == -1)
            {
                ClearCheck();
                return;
            }
            // An id that finds no RadioButton changes nothing here, whereas Android still records
            // it as the checked id and notifies the listener.
            if (FindViewById(id) is RadioButton button) button.Checked = true;
        }

        public void ClearCheck()
        {
            for (var i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton b) b.Checked = false;
        }

        internal void ChildChecked(CompoundButton button, bool isChecked)
        {
            if (updating) return;
            updating = true;
            if (isChecked)
            {
                for (var i = 0; i < ChildCount; i++)
                    if (GetChildAt(i) is RadioButton other && other != button) other.Checked = false;
                CheckedRadioButtonId = button.Id;
            }
            else if (CheckedRadioButtonId == button.Id)
            {
                CheckedRadioButtonId = -1;
            }
            updating = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(CheckedRadioButtonId));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) => CheckedId = checkedId;

            public int CheckedId { get; }
        }
    }
}
