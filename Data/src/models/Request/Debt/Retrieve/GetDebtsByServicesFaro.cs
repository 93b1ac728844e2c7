/*
 * Names the supply and the company code whose debts are being asked for.
 */
namespace Data.models.Request.Debt.Retrieve
{
    public class GetDebtsByServicesFaro
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
    }
}
