/*
 * Holds one debt line for a service as a Realm-persisted object, so it can be stored and queried
 * locally. Every property carries the Preserve attribute so the linker does not strip accessors
 * that are reached only through reflection, for example by Realm or a deserializer.
 */
using Realms;

namespace Data.models.Response.Debt.Retrieve
{
    public class GetDebtsByServiceListModel : RealmObject
    {
        [PreserveAttribute]
        public string AntiguedadDeuda { get; set; }
        [PreserveAttribute]
        public string CodigoNegocio { get; set; }
        [PreserveAttribute]
        public string CodigoOperacionParcial { get; set; }
        [PreserveAttribute]
        public string CodigoOperacionPrincipal { get; set; }
        [PreserveAttribute]
        public string DescripcionNegocio { get; set; }
        [PreserveAttribute]
        public string DescripcionOperacionParcial { get; set; }
        [PreserveAttribute]
        public string DescripcionOperacionPrincipal { get; set; }
        [PreserveAttribute]
        public string DocumentoItemSubitem { get; set; }
        [PreserveAttribute]
        public string FechaVencimiento { get; set; }
        /// <summary>
        /// MontoAbierto is the only numeric property here. Dates such as FechaVencimiento and all
        /// identifiers stay as strings, so any date ordering or numeric check must parse them
        /// first.
        /// </summary>
        [PreserveAttribute]
        public double MontoAbierto { get; set; }
        [PreserveAttribute]
        public string NombreBeneficiarioServicio { get; set; }
        [PreserveAttribute]
        public string NumeroFactura { get; set; }
        [PreserveAttribute]
        public string NumeroIdentifBeneficiario { get; set; }
        [PreserveAttribute]
        public string TipoIdentificacionBeneficiario { get; set; }
    }
}
