/*
 * One client match: supply address, client name and client number, all as strings.
 */
namespace Data.models.Response.Client
{
    public class ClientNumberList
    {
        public string DireccionSuministro { get; set; }

        public string NombreCliente { get; set; }

        public string NumeroCliente { get; set; }
    }
}
