/*
 * Reply to setting instalment options in this variant: the Body has a result code, a description,
 * a supply number and agreement data. Here the agreement data is typed as DatosConvenioCOL_Faro,
 * which keeps only the agreement number. DatosConvenioCOL lists the fuller agreement fields as
 * strings.
 */
namespace Data.models.Response.Debt.Update
{
    // Clase Response Faro de SetDebtsParcelOption
    public class SetDebtsParcelOptionsResponseCOL_Faro
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBodyCOL_Faro Body { get; set; }
    }

    public class SetDebtsParcelOptionsBodyCOL_Faro
    {

        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public string NumeroSuministro { get; set; }

        /// <summary>
        /// Only NumeroConvenio is mapped from the agreement data.
        /// </summary>
        public DatosConvenioCOL_Faro DatosConvenio { get; set; }


    }


    public class DatosConvenioCOL
    {
        /// <summary>
        /// Held as text, so parse it before using it as a count of days.
        /// </summary>
        public string DiasCancelacion { get; set; }
        public string Estado { get; set; }

        public string FechaCreacion { get; set; }

        public string NumeroConvenio { get; set; }

        public string TipoConvenio { get; set; }

        public string ValorFinanciado { get; set; }

    }

    public class DatosConvenioCOL_Faro
    {
        
        public string NumeroConvenio { get; set; }
        

    }


}
