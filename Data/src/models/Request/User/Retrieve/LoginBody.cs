namespace Data.models.Request.User.Retrieve
{
    /// <summary>
    /// Sent as form fields; LoginServiceDelegate reads username and password.
    /// </summary>
    public class LoginBody
    {
        public string grant_type { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string scope { get; set; }
    }
}
