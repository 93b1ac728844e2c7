/*
 * Formats text in an EditText as the user types. MaskTextWatcher listens for changes and,
 * according to its type, passes the field's whole text through one of MaskEditText's formatters,
 * then writes the result back. Amounts get dot thousands separators, RUTs get dot groups and a
 * hyphen before the last character, and supply numbers get only the hyphen. The formatters are
 * plain string functions and can also be called on their own.
 */
using System;
using Android.App;
using Android.Text;
using Android.Widget;
using Java.Lang;

namespace Common_Android.ExclusiveComponentsCL.Utils
{
    public class MaskEditText
    {
        /**
         * Get CLP amount and format with mask
         * @param amount
         * @return
         **/
        public static string FormatAmount(string amount)
        {
            if (amount == null || amount.Equals(""))
            {
                return string.Empty;
            }

            string amountFormatted;

            amount = ClearAmountPesos(amount);
            // Throws FormatException for letters or spaces and OverflowException for values beyond
            // Int64, and these exceptions reach the caller, including OnTextChanged.
            var number = Convert.ToInt64(amount);
            // N0 uses the current culture's group separator. The Replace turns a comma separator
            // into a dot and leaves other separators as they are. For example, 1234567 becomes
            // "1,234,567" and then "1.234.567".
            amountFormatted = string.Format("{0:N0}", number);

            return amountFormatted.Replace(",", ".");
        }

        /**
		 * Clear value of mask to return
		 * @param amount
		 * @return
		 */
        public static string ClearAmountPesos(string amount)
        {
            // Removes dots only; commas or spaces stay in and make FormatAmount's parse fail.
            amount = amount.Replace(".", "");

            return amount;
        }

        /**
		 * Get Rut and format with mask
		 * @param rut
		 * @return
		 **/
        public static string FormatRut(string rut)
        {
            // Entries of up to three characters are only cleaned, so a short entry shows no hyphen
            // yet; from four characters on, "1234" becomes "123-4".
            if (rut.Length > 3)
            {
                rut = GetFormattedModuleEleven(rut);
            }
            else
            {
                rut = CleanRut(rut);
            }

            return rut;
        }

        public static string FormatNumberSupply(string numberSupply)
        {
            // Uses the same grouping as a RUT and then removes the dots: "12345" becomes "1.234-5"
            // and then "1234-5".
            if (numberSupply.Length > 1)
            {
                numberSupply = GetFormattedModuleEleven(numberSupply);
            }
            else
            {
                numberSupply = CleanRut(numberSupply);
            }

            return numberSupply.Replace(".","");
        }

        /// <summary>
        /// Treats the last character as the verifier and groups the rest in threes from the right;
        /// no digit is computed. "123456789" becomes "12.345.678-9". Existing dots and hyphens are
        /// removed first, so formatting the output again gives the same result. If cleaning leaves
        /// an empty string, Substring(-1) throws.
        /// </summary>
        public static string GetFormattedModuleEleven(string rut)
        {
            int multiplication = 0;
            if (rut.Length == 0)
            {
                return "";
            }

            rut = CleanRut(rut);
            string rtn = "-" + rut.Substring(rut.Length - 1);
            for (int i = rut.Length - 2; i >= 0; i--)
            {
                rtn = rut.Substring(i, 1) + rtn;
                multiplication++;
                // The i != 0 test stops a dot in front of the first digit when the body length is
                // a multiple of three: "1234567" becomes "123.456-7", not ".123.456-7".
                if (multiplication == 3 && i != 0)
                {
                    rtn = "." + rtn;
                    multiplication = 0;
                }
            }

            return rtn;
        }

        /// <summary>
        /// With range 1 the last character is also dropped, so "12.345.678-9" becomes "12345678";
        /// any other range keeps it.
        /// </summary>
        public static string CleanRut(string _rut, int range = 0)
        {
            _rut = _rut.Replace(".", "").Replace("-", "");

            if (range == 1)
            {
                _rut = _rut.Remove(_rut.Length - 1);
            }

            return _rut;
        }
    }



    /// <summary>
    /// The Java.Lang.Object base lets this class implement Android's text-watcher interface, and
    /// INoCopySpan keeps the watcher from being copied along with the field's text.
    /// </summary>
    public class MaskTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
    {
        /// <summary>
        /// The TYPE_ values select the formatter in OnTextChanged; any other value leaves the text
        /// alone.
        /// </summary>
        public static int TYPE_RUT = 1;
        public static int TYPE_AMOUNT = 2;
        public static int TYPE_NUMBERSUPPLY = 3;
        private EditText editText;
        private Activity activity;
        private string formattedText;
        private int formatterType;

        public MaskTextWatcher(EditText editText, Activity activity, int formatterType)
        {
            this.activity = activity;
            this.editText = editText;
            this.formatterType = formatterType;
        }
        /// <summary>
        /// AfterTextChanged and BeforeTextChanged are required by ITextWatcher and do nothing.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
           
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
                // Formats editText.Text rather than s, so the whole field is reformatted on every
                // change.
                if (formatterType == TYPE_RUT)
                {
                    formattedText = MaskEditText.FormatRut(editText.Text);

                    // The watcher detaches before setting Text and reattaches afterwards; without
                    // this, the assignment would fire OnTextChanged again and recurse without end.
                    editText.RemoveTextChangedListener(this);
                    editText.Text = formattedText;
                    editText.AddTextChangedListener(this);
                    // The cursor moves to the end after every change, so an edit in the middle of
                    // the text makes it jump there.
                    editText.SetSelection(editText.Text.Length);
                    editText.SetCursorVisible(true);
                }

                if (formatterType == TYPE_AMOUNT)
                {
                    formattedText = MaskEditText.FormatAmount(editText.Text);


                    editText.RemoveTextChangedListener(this);
                    editText.Text = formattedText;
                    editText.AddTextChangedListener(this);
                    editText.SetSelection(editText.Text.Length);
                    editText.SetCursorVisible(true);
                }

            if (formatterType == TYPE_NUMBERSUPPLY)
            {
                formattedText = MaskEditText.FormatNumberSupply(editText.Text);
                
                
                editText.RemoveTextChangedListener(this);
                editText.Text = formattedText;
                editText.AddTextChangedListener(this);
                editText.SetSelection(editText.Text.Length);
                editText.SetCursorVisible(true);
            }
        }
    }

   
}
