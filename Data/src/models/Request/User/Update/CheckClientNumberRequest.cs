namespace Data.models.Request.User.Update
{
    public class CheckClientNumberRequest
    {
        public Header Header { get; set; }
        public CheckClientNumberBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text; the flags arrive as the quoted text "True"/"False".
    /// </summary>
    public class CheckClientNumberBody
    {
        /// <summary>
        /// Spelled as the key UserBusinessFacade writes.
        /// </summary>
        public string IdCleinte { get; set; }
        public string NumeroSuministro { get; set; }
        public string ComunicacionPorSms { get; set; }
        public string ComunicacionPorEmail { get; set; }
    }
}
