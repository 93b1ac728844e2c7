/*
 * Realm-persisted record of a user's digital ticket subscription for one supply number: company
 * code, consent, subscription flag, address, relation, and primary and secondary emails.
 */
using Realms;

namespace Data.models.Home
{
    public class DigitalTicketStatus : RealmObject
    {
        public string Username { get; set; }

        public string CodigoEmpresa { get; set; }

        public bool Consentimiento { get; set; }

        public string Direccion { get; set; }

        public string EmailPrincipal { get; set; }

        public bool EstadoSuscripcion { get; set; }

        public string NumeroSuministro { get; set; }

        public string Relacion { get; set; }

        public string SegundoEmail { get; set; }
    }
}
