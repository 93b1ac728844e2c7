namespace Data.models.Request.User.Create
{
    /// <summary>
    /// Sent as query values (group, channel, language), not as a body.
    /// </summary>
    public class RetrieveConsentsRequest
    {
        public string Group { get; set; }
        public string Channel { get; set; }
        public string Language { get; set; }
    }
}
