/*
 * Holds a result code, a result description and a list of AlternativeAddressesListDirecciones
 * entries, each with public settable properties.
 */
using System.Collections.Generic;

namespace Data.models.Response.Supply.Retrive
{
    public class AlternativeAddressesBody
    {
        public string CodigoResultado { get; set; }
        public List<AlternativeAddressesListDirecciones> ListaDireccion { get; set; }
        public string DescripcionResultado { get; set; }
    }
}
