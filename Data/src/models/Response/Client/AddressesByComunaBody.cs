/*
 * Holds a result code, its description and the list of addresses returned for a comuna lookup.
 */
using System.Collections.Generic;

namespace Data.models.Response.Client
{
    public class AddressesByComunaBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public List<AddressesByComunaResponseListaDirecciones> ListaDirecciones { get; set; }
    }
}
