// Stand-in for Google.Android.Material.TextField.TextInputLayout (Xamarin.Google.Android.Material):
// a field's frame with its floating hint and its error line. As in Material, setting a non-empty
// Error turns the error on, and turning ErrorEnabled off clears it.
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        string error;
        bool errorEnabled;

        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Hint { get; set; }

        public bool ErrorEnabled
        {
            get => errorEnabled;
            set
            {
                errorEnabled = value;
                if (!value) error = null;
            }
        }

        public string Error
        {
            get => errorEnabled ? error : null;
            set
            {
                if (!string.IsNullOrEmpty(value)) errorEnabled = true;
                error = value;
            }
        }

        public EditText EditText
        {
            get
            {
                for (var i = 0; i < ChildCount; i++)
                    if (GetChildAt(i) is EditText edit) return edit;
                return null;
            }
        }

        public void SetErrorTextColor(ColorStateList errorTextColor)
        {
        }

        internal override void Describe(global::Android.Host.ViewInfo info)
        {
            info.Hint = Hint;
            info.Error = Error;
        }
    }
}
