/*
 * Pairs the Header with a GetMedidorInteligenteBody that holds the supply number.
 */
namespace Data.models.Request.Consumption.Retrieve
{
    public class GetMedidorInteligenteRequest
    {
        public Header Header { get; set; }
        public GetMedidorInteligenteBody Body { get; set; }
    }
}
