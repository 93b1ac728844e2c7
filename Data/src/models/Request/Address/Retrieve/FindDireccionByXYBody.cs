namespace Data.models.Request.Address.Retrieve
{
    /// <summary>
    /// Sent as query-string values; distance is not sent (the delegate fixes it in the URL).
    /// </summary>
    public class FindDireccionByXYBody
    {
        public int id_pais { get; set; }
        public int tipo_nivel { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public int distance { get; set; }
    }
}
