/*
 * Shapes a card-detail reply as a Header plus DetailCreditCardBody, whose Tarjeta list holds
 * ListDetailCreditCard rows.
 */
using System.Collections.Generic;

namespace Data.models.Response.CreditCard
{
    public class DetailCreditCardBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null unless set.
        /// </summary>
        public List<ListDetailCreditCard> Tarjeta { get; set; }

    }

    public class DetailCreditCardResponse
    {
        public Header Header { get; set; }
        public DetailCreditCardBody Body { get; set; }
    }

    public class ListDetailCreditCard
    {
        public string Titular { get; set; }
        public string NumeroIdentificacion { get; set; }
        /// <summary>
        /// CuotaAprobada, CuotaDisponible and Balance are strings and need parsing before use.
        /// </summary>
        public string CuotaAprobada { get; set; }
        public string CuotaDisponible { get; set; }
        public string Balance { get; set; }
    }
}
