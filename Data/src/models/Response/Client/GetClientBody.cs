/*
 * Result code, its description and the list of client records found.
 */
using System.Collections.Generic;

namespace Data.models.Response.Client
{
    public class GetClientBody
    {
        public string CodigoResultado { get; set; }

        /// <summary>
        /// The property is named DescriptionResultado, so a serializer maps it by that exact name.
        /// </summary>
        public string DescriptionResultado { get; set; }

        public List<ListadoCliente> ListadoCliente { get; set; }
    }
}
