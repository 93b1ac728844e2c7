/*
 * Asks for a bill by its cut-off date and SuministroDV, both strings.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetBillBody
    {
        public string FechaCorte { get; set; }
        public string SuministroDV { get; set; }
    }
}
