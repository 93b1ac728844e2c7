/*
 * Models the reply after an instalment option is chosen: a Header, and a Body with a result code,
 * a description and the selected option. That option carries its id, entry amount, counts,
 * interest, total and a PDF link, all as strings.
 */
namespace Data.models.Response.Debt.Update
{
    public class SetDebtsParcelOptionsResponse
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBody Body { get; set; }
    }

    public class SetDebtsParcelOptionsBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        /// <summary>
        /// Null when the reply carries no selected option.
        /// </summary>
        public SetDebtsParcelOptionsOpcionParcelaSeleccionada OpcionParcelaSeleccionada { get; set; }


    }
    public class SetDebtsParcelOptionsOpcionParcelaSeleccionada
    {
        public string IdParcela { get; set; }
        public string ImporteEntrada { get; set; }
        public string NumeroParcela { get; set; }
        public string CantidadParcela { get; set; }
        public string CantidadInteres { get; set; }

        public string CantidadTotal { get; set; }

        public string UrlPdf { get; set; }

    }

}
