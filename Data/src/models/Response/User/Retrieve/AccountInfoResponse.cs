namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// One account of a search reply, as the account service sends it; AccountInfo is the stored
    /// copy.
    /// </summary>
    public class AccountInfoResponse
    {
        public string evvanixId { get; set; }
        public string email { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string phoneNumber { get; set; }
        public bool enabled { get; set; }
        public bool fastRegistration { get; set; }
    }
}
