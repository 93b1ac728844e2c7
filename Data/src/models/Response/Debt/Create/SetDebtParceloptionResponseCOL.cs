/*
 * Defines three Header-plus-Body envelopes for Debt.Create replies: CL uses the nested
 * SetDebtsParcelOptionBodyCL.Body, COL uses SetDebtsParcelOptionsBodyCOL, and COLFaro uses
 * SetDebtsParcelOptionsBodyCOLFaro. The bodies share CodigoResultado and DescripcionResultado but
 * otherwise differ. CL returns totals plus a ListaCuotas schedule of Cuota rows, COL nests
 * DatosConvenio and DatosDocumento, and COLFaro nests the smaller DatosConvenioCOLFaro. Every
 * value is a string, so amounts and dates need parsing by the reader.
 */
using System.Collections.Generic;

namespace Data.models.Response.Debt.Create
{
    public class DatosConvenio
    {
        public string DiasCancelacion { get; set; }
        public string Estado { get; set; }
        public string FechaCreacion { get; set; }
        public string NumeroConvenio { get; set; }
        public string TipoConvenio { get; set; }
        public string ValorFinanciado { get; set; }
    }

    public class DatosConvenioCOLFaro
    {
        public string NumeroConvenio { get; set; }
    }

    public class DatosDocumento
    {
        public string CodigoBarrasEAN { get; set; }
        public string CodigoBarrasRecaudacion { get; set; }
        public string NumeroDocumento { get; set; }
        public string ValorDocumento { get; set; }
    }

    public class SetDebtParceloptionResponseCL
    {
        public Header Header { get; set; }

        /// <summary>
        /// The type is the class nested inside SetDebtsParcelOptionBodyCL, so it must be written
        /// with the outer name as qualifier.
        /// </summary>
        public SetDebtsParcelOptionBodyCL.Body Body { get; set; }

        public SetDebtParceloptionResponseCL()
        {
        }
    }

    /// <summary>
    /// Acts only as a container: it has no properties, and its nested Body and Cuota types are what
    /// the CL response actually carries.
    /// </summary>
    public class SetDebtsParcelOptionBodyCL
    {

        public SetDebtsParcelOptionBodyCL()
        {
        }

        public class Body
        {
            public string CodigoResultado { get; set; }

            public string DescripcionResultado { get; set; }

            public string CostosAdministrativos { get; set; }

            public string Direccion { get; set; }

            public string IVA { get; set; }

            public string IdTransaccionRDD { get; set; }

            public string ImportePagoInicial { get; set; }

            public string InteresTotal { get; set; }

            public string NumeroConvenio { get; set; }

            public string TokenConvenio { get; set; }

            public string UrlContrato { get; set; }

            public string ValorTotal { get; set; }

            /// <summary>
            /// Spelled IdKey here but IDKEY in the COLFaro body, so a case-sensitive name match
            /// treats the two as different fields.
            /// </summary>
            public string IdKey { get; set; }

            /// <summary>
            /// Each Cuota carries its own NumeroCuota; nothing here orders the rows or checks them
            /// against ValorTotal.
            /// </summary>
            public List<Cuota> ListaCuotas { get; set; }

        }
        public class Cuota
        {
            public string CostosAdministrativosCuota { get; set; }
            public string Intereses { get; set; }
            public string NumeroCuota { get; set; }
            public string ValorAcumuladoCuota { get; set; }
            public string ValorCuota { get; set; }
            public string VecimientoCuota { get; set; }
        }
    }

    public class SetDebtsParcelOptionsBodyCOL
    {
        public string CodigoResultado { get; set; }

        public DatosConvenio DatosConvenio { get; set; }

        public DatosDocumento DatosDocumento { get; set; }

        public string DescripcionResultado { get; set; }

        public string TelefonoContacto { get; set; }
    }

    public class SetDebtsParcelOptionsBodyCOLFaro
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public string IDKEY { get; set; }

        public string NumeroSuministro { get; set; }

        public string URL { get; set; }

        /// <summary>
        /// Shares the name DatosConvenio with the COL body but is typed DatosConvenioCOLFaro, so
        /// only NumeroConvenio is available from it.
        /// </summary>
        public DatosConvenioCOLFaro DatosConvenio { get; set; }
    }

    public class SetDebtsParcelOptionsResponseCOL
    {
        public Header Header { get; set; }

        public SetDebtsParcelOptionsBodyCOL Body { get; set; }
    }

    public class SetDebtsParcelOptionsResponseCOLFaro
    {
        public Header Header { get; set; }

        public SetDebtsParcelOptionsBodyCOLFaro Body { get; set; }

    }
}
