namespace Data.models.Request.User.Update
{
    public class ChangeEmailRequest
    {
        public Header Header { get; set; }
        public ChangeEmailBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text; the flags arrive as the quoted text "True"/"False".
    /// </summary>
    public class ChangeEmailBody
    {
        /// <summary>
        /// Spelled as the key UserBusinessFacade writes.
        /// </summary>
        public string IdCleinte { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string ComunicacionPorSms { get; set; }
        public string ComunicacionPorEmail { get; set; }
    }
}
