/*
 * Pairs Header with a GetHistoricalPaymentsBodyFaro, which gives a supply, a company code and a
 * FechaInicio-to-FechaFin range as plain strings.
 */
namespace Data.models.Request.Payment.Retrieve
{
    public class GetHistoricalPaymentsRequestFaro
    {
        public Header Header { get; set; }
        public GetHistoricalPaymentsBodyFaro Body { get; set; }
    }

    public class GetHistoricalPaymentsBodyFaro
    {
        public string NumeroSuministro { get; set; }
        public string FechaInicio { get; set; }
        public string FechaFin { get; set; }
        public string CodigoEmpresa { get; set; }
    }
}
