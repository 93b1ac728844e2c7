/*
 * Holds one ListaConveniosPE row. Every field, including tasaInteres and the amounts, is a string,
 * and the empty constructor matches the default.
 */
namespace Data.models.Response.Debt.Retrieve
{
    public class ListaConveniosPE
    {
        public string convenioId { get; set; }
        public string cuotaInicial { get; set; }
        public string deudaTotal { get; set; }
        public string estado { get; set; }
        public string plazo { get; set; }
        public string tasaInteres { get; set; }
        public string valorCuota { get; set; }

        public ListaConveniosPE()
        {
        }
    }
}
