/*
 * Holds one list entry's data as plain settable properties: a selection flag, a numeric document
 * number, and concept, date and amount text kept as strings.
 */
using Plugin.Connectivity;

namespace Data.models.Home
{
   public class ListItemTeldeTor 
    {
        /// <summary>
        /// A plain auto-property with no change notification, so setting it raises no event.
        /// </summary>
        public bool IsSelected { get; set; }
        public string Concept { get; set; }
        public string ConceptDate { get; set; }
        public string Amount { get; set; }
        public string ExpirationDate { get; set; }
        public long DocumentNumber { get; set; }
        public string TotalPayment { get; set; }
    }
}
