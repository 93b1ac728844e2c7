namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// Migration token of a legacy account whose credentials were accepted; the later migration,
    /// merge, notification and autologin calls send it back.
    /// </summary>
    public class GetLegacyUserResponse
    {
        public string token { get; set; }
    }
}
