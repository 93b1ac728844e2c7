namespace Data.models.Request.User.Create
{
    /// <summary>
    /// Query values for the account lookup; the delegates put them in the URL, not in a JSON body.
    /// </summary>
    public class GetUserAccountsRequest
    {
        public string username { get; set; }
        public string personalId { get; set; }
        public string personalIdCountry { get; set; }
        public string businessId { get; set; }
        public string businessIdCountry { get; set; }
    }
}
