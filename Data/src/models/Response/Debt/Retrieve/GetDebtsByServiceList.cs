/*
 * One service's debt line, with its description, number, owner, type and value all held as plain
 * strings.
 */
namespace Data.models.Response.Debt.Retrieve
{
    public class GetDebtsByServiceList
    {
        public string DescripcionServicio { get; set; }
        public string NumeroServicio { get; set; }
        public string PropietarioServicio { get; set; }
        public string TipoServicio { get; set; }
        public string ValorServicio { get; set; }
    }
}
