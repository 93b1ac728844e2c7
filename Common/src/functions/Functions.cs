using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Data.models.Request.SelfReading.PostAlTask;
using Data.models.Response.Payment_method.Create;
using Data.models.Response.SelfReading;

namespace Common.functions
{
    /// <summary>
    /// Small helpers of the private-zone screens: address text, self-reading ranges, the payment
    /// receipt barcode and the receipt PDF kept in DataManager.
    /// </summary>
    public static class Functions
    {
        private const string AI_GLN = "415";
        private const string AI_REFERENCE = "8020";
        private const string AI_AMOUNT = "3900";
        private const char GROUP_SEPARATOR = '\u001d';

        /// <summary>
        /// Capitalizes the first letter of every word and lowers the rest, e.g. "CALLE 10 # 20-30,
        /// BOGOTA" gives "Calle 10 # 20-30, Bogota".
        /// </summary>
        public static string camelUpperCase(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return CultureInfo.GetCultureInfo("es-CO").TextInfo.ToTitleCase(text.ToLower());
        }

        /// <summary>
        /// True when every reading lies within the bounds of its task (minValue to maxValue,
        /// inclusive). A reading is matched to the task whose readingType equals its tag, or else
        /// to the task at the same position; a task whose bounds are both 0 has no range to check.
        /// </summary>
        public static bool selfReadingOutOfRange(List<TaskDTOsItemResponse> readingTaskList, List<PostAlTaskDataPayloadDTOsItemBody> readingItemsList)
        {
            if (readingTaskList == null || readingItemsList == null)
            {
                return true;
            }

            for (int i = 0; i < readingItemsList.Count; i++)
            {
                PostAlTaskDataPayloadDTOsItemBody reading = readingItemsList[i];
                TaskDTOsItemResponse task = readingTaskList.FirstOrDefault(x => x.readingType == reading.tag)
                    ?? (i < readingTaskList.Count ? readingTaskList[i] : null);

                if (task == null || (task.minValue == 0 && task.maxValue == 0))
                {
                    continue;
                }

                if (reading.value < task.minValue || reading.value > task.maxValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Splits a GS1-128 payment barcode into its parts. The code is read either with the
        /// application identifiers in parentheses, "(415)GLN(8020)REFERENCE(3900)VALUE", or as
        /// plain digits, "415" + 13-digit GLN + "8020" + reference + "3900" + value, with or
        /// without a group separator (FNC1) after the reference. The reference (kept in Id_8020)
        /// holds the document type (2 digits, "01" to "04"), the supply number with its check
        /// digit (8 digits), the bill number and a final check digit.
        /// </summary>
        public static Barcode extractBarcode(string codigoBarrasEAN)
        {
            Barcode barcode = new Barcode();
            if (string.IsNullOrWhiteSpace(codigoBarrasEAN))
            {
                return barcode;
            }

            string gln = string.Empty;
            string reference = string.Empty;
            string amount = string.Empty;
            string code = codigoBarrasEAN.Trim();

            if (code.Contains("("))
            {
                foreach (Match part in Regex.Matches(code, "\\(([0-9]+)\\)([^(]*)"))
                {
                    string value = part.Groups[2].Value.Trim();
                    switch (part.Groups[1].Value)
                    {
                        case AI_GLN:
                            gln = value;
                            break;
                        case AI_REFERENCE:
                            reference = value;
                            break;
                        case AI_AMOUNT:
                            amount = value;
                            break;
                    }
                }
            }
            else if (code.Contains(GROUP_SEPARATOR))
            {
                // The GLN has a fixed length, so it is followed directly by the reference; the
                // group separator ends the variable-length reference.
                string[] fields = code.Split(GROUP_SEPARATOR);
                string first = fields[0];
                if (first.StartsWith(AI_GLN) && first.Length >= 16)
                {
                    gln = first.Substring(3, 13);
                    if (first.Substring(16).StartsWith(AI_REFERENCE))
                    {
                        reference = first.Substring(16 + AI_REFERENCE.Length);
                    }
                }

                string amountField = fields.Skip(1).FirstOrDefault(x => x.StartsWith(AI_AMOUNT));
                if (amountField != null)
                {
                    amount = amountField.Substring(AI_AMOUNT.Length);
                }
            }
            else
            {
                // Without separators the amount is taken after the last "3900".
                string digits = Regex.Replace(code, "[^0-9]", string.Empty);
                if (digits.StartsWith(AI_GLN) && digits.Length >= 16)
                {
                    gln = digits.Substring(3, 13);
                    string rest = digits.Substring(16);
                    if (rest.StartsWith(AI_REFERENCE))
                    {
                        rest = rest.Substring(AI_REFERENCE.Length);
                        int amountStart = rest.LastIndexOf(AI_AMOUNT);
                        if (amountStart >= 0)
                        {
                            reference = rest.Substring(0, amountStart);
                            amount = rest.Substring(amountStart + AI_AMOUNT.Length);
                        }
                        else
                        {
                            reference = rest;
                        }
                    }
                }
            }

            barcode.Id_415 = AI_GLN;
            barcode.Id_EAN_PV = gln;
            barcode.Id_8020 = reference;
            barcode.Id_3900 = AI_AMOUNT;
            barcode.InvoiceValue = amount.TrimStart('0').Length > 0 ? amount.TrimStart('0') : amount;

            if (reference.Length >= 11)
            {
                barcode.DocumentType = reference.Substring(0, 2);
                barcode.Supply_DigValidator = reference.Substring(2, 8);
                barcode.BillNumber = reference.Substring(10, reference.Length - 11);
                barcode.DigValidator = reference.Substring(reference.Length - 1);
            }
            else if (reference.Length >= 2)
            {
                barcode.DocumentType = reference.Substring(0, 2);
            }

            return barcode;
        }

        /// <summary>
        /// Keeps the id key and the URL of the receipt PDF for the share button.
        /// </summary>
        public static void storeIdKeyOrUrlPDF(string idKey, string url)
        {
            DataManager.idKeyPDF = idKey;
            DataManager.UrlPDF = url;
        }

        /// <summary>
        /// Forgets the receipt PDF of an earlier payment.
        /// </summary>
        public static void cleanIdKeyOrUrlPDF()
        {
            DataManager.idKeyPDF = null;
            DataManager.UrlPDF = null;
        }
    }
}
