/*
 * Carries an array of User entries under the Users property.
 */
namespace Data.models.Response.User.Create
{
    public class GetUserAccountsResponse
    {
        public User[] Users { get; set; }
    }
}
