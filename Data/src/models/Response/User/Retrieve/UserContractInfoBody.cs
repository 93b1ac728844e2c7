/*
 * Holds a result code and its description, a Tarifa string, and two flags, Electrodependiente and
 * TarifaSocial.
 */
namespace Data.models.Response.User.Retrieve
{
    public class UserContractInfoBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string Tarifa { get; set; }
        public bool Electrodependiente { get; set; }
        public bool TarifaSocial { get; set; }

        /// <summary>
        /// The empty constructor sets nothing, so the strings start null and both flags start
        /// false.
        /// </summary>
        public UserContractInfoBody()
        {
        }
    }
}
