namespace Data.models.Request.User.Retrieve
{
    /// <summary>
    /// Sent as form fields.
    /// </summary>
    public class SocialLoginBody
    {
        public string code { get; set; }
        public string redirect_uri { get; set; }
    }
}
