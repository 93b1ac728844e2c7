namespace Data.models.Request.User.Retrieve
{
    /// <summary>
    /// Credentials typed on the login screen for an account of the legacy store, with the exuid
    /// the token endpoint returned for it.
    /// </summary>
    public class GetLegacyUserRequest
    {
        public string username { get; set; }
        public string password { get; set; }
        public string exuid { get; set; }
        public string channel { get; set; }
    }
}
