/*
 * Holds a free-text address search with its tipo, id_pais and cant, all as strings.
 */
namespace Data.models.Request.Address.Retrieve
{
    public class FindFreeStringBody
    {
        public string busqueda { get; set; }
        public string tipo { get; set; }
        public string id_pais { get; set; }
        public string cant { get; set; }
    }
}
