/*
 * Models a payment profile body with English-named Result and Description fields, address fields,
 * bank details, customer type, invoice email, and two boolean flags.
 */
namespace Data.models.Response.Payment.Retrieve
{
    public class GetPaymentProfileBody
    {
        public string Result { get; set; }
        public string Description { get; set; }
        public string Cep { get; set; }
        public string Uf { get; set; }
        public string Account { get; set; }
        public string Agency { get; set; }
        public string Bairro { get; set; }
        public string Bank { get; set; }
        public string Complement { get; set; }
        public string CustomerType { get; set; }
        /// <summary>
        /// InvoiceEmailStatus and ActiveService are bools that default to false when unassigned, so
        /// a false value cannot tell "off" apart from "missing".
        /// </summary>
        public bool InvoiceEmailStatus { get; set; }
        public string Logradouro { get; set; }
        public string Municipio { get; set; }
        public string Number { get; set; }
        public string InvoiceEmail { get; set; }
        public bool ActiveService { get; set; }
    }
}
