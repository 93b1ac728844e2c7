namespace Data.models.Request.User.Create
{
    /// <summary>
    /// Credentials of a legacy account already merged into an account of the new store.
    /// </summary>
    public class ReverseMergeRequest
    {
        public string legacyUsername { get; set; }
        public string legacyPassword { get; set; }
        public string legacyChannel { get; set; }
        public string channel { get; set; }
    }
}
