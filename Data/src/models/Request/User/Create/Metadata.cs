namespace Data.models.Request.User.Create
{
    /// <summary>
    /// Metadata of the account-service bodies. RegistrationFastBody has a Metadata of its own.
    /// </summary>
    public class Metadata
    {
        public string language { get; set; }
        public string processChannel { get; set; }
    }
}
