/*
 * Describes one open debt item stored in a Realm database: deriving from RealmObject makes each
 * public property a persisted field. Amounts, due dates and identifiers are all kept as strings,
 * so any ordering or comparison on them is textual.
 */
using Realms;

namespace Data.models.Response.Debt.Retrieve
{
    /// <summary>
    /// Keeps every member when the linker trims the app, so Realm can still find the properties.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    public class GetDebtsByServiceListFaro: RealmObject
    {
        public string AntiguedadDeuda { get; set; }
        public string CodigoNegocio { get; set; }
        public string CodigoOperacionParcial { get; set; }
        public string CodigoOperacionPrincipal { get; set; }
        public string DescripcionNegocio { get; set; }
        public string DescripcionOperacionParcial { get; set; }
        public string DescripcionOperacionPrincipal { get; set; }
        public string DocumentoItemSubitem { get; set; }
        public string FechaVencimiento { get; set; }
        public string MontoAbierto { get; set; }
        public string NombreBeneficiarioServicio { get; set; }
        public string NumeroFactura { get; set; }
        public string NumeroIdentifBeneficiario { get; set; }
        public string TipoIdentificacionBeneficiario { get; set; }
}
}
