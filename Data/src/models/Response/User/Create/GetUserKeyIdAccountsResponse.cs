/*
 * Has the same shape as GetUserAccountsResponse, but its Users array holds UserKeyId entries.
 */
namespace Data.models.Response.User.Create
{
    public class GetUserKeyIdAccountsResponse
    {
        public UserKeyId[] Users { get; set; }
    }
}
