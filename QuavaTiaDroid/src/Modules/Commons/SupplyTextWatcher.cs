using Android.Text;
using Android.Widget;
using Java.Lang;

namespace QuavaTia.Droid.Modules.Commons
{
    /// <summary>
    /// Keeps a client number field written as "number-check digit": the digits typed are joined and
    /// a hyphen goes before the last one, so "12345678" reads "1234567-8". A single digit stays
    /// as it is. Text that already has that form is left untouched.
    /// </summary>
    public class SupplyTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private readonly EditText editText;
        private bool formatting;

        public SupplyTextWatcher(EditText editText)
        {
            this.editText = editText;
        }

        public void AfterTextChanged(IEditable s)
        {
            if (formatting)
            {
                return;
            }
            string text = s.ToString();
            string formatted = Format(text);
            if (formatted == text)
            {
                return;
            }
            // Rewriting the text raises the field's listeners again; this one ignores that round,
            // the others see the formatted number.
            formatting = true;
            editText.Text = formatted;
            editText.SetSelection(formatted.Length);
            formatting = false;
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
        }

        private static string Format(string text)
        {
            var digits = new System.Text.StringBuilder();
            foreach (char character in text)
            {
                if (char.IsDigit(character))
                {
                    digits.Append(character);
                }
            }
            if (digits.Length < 2)
            {
                return digits.ToString();
            }
            return digits.ToString(0, digits.Length - 1) + "-" + digits[digits.Length - 1];
        }
    }
}
