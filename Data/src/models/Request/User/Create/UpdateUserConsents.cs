namespace Data.models.Request.User.Create
{
    /// <summary>
    /// The consents of one account with their new given state.
    /// </summary>
    public class UpdateUserConsents
    {
        public UserConsents[] consents { get; set; }
        public Metadata metadata { get; set; }
    }
}
