/*
 * Pairs a Header with a UserContractInfoBody that holds the tariff fields.
 */
namespace Data.models.Response.User.Retrieve
{
    public class UserContractInfoResponse
    {
        public Header Header { get; set; }
        public UserContractInfoBody Body { get; set; }
    }
}
