/*
 * Holds only the supply number, under the English name SupplyNumber.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetMedidorInteligenteBody
    {
        public string SupplyNumber { get; set; }
    }
}
