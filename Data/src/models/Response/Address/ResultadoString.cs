namespace Data.models.Response.Address
{
    /// <summary>
    /// One address matching a free-text search. Locacion holds "longitude,latitude".
    /// </summary>
    public class ResultadoString
    {
        public string Calle { get; set; }
        public string Numero { get; set; }
        public string Comuna { get; set; }
        public string Locacion { get; set; }
    }
}
