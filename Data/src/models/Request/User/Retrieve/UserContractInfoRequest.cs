namespace Data.models.Request.User.Retrieve
{
    public class UserContractInfoRequest
    {
        public Header Header { get; set; }
        public UserContractInfoBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text with this key.
    /// </summary>
    public class UserContractInfoBody
    {
        public string Username { get; set; }
    }
}
