/*
 * Result code and description with client matches, where ListaCliente holds full entries and
 * NumeroCliente only bare number strings.
 */
using System.Collections.Generic;

namespace Data.models.Response.Client
{
    public class ClientNumberBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public List<ClientNumberList> ListaCliente { get; set; }

        public List<string> NumeroCliente { get; set; }

    }
}
