/*
 * Carries an array of AccountInfoResponse entries under the lower-case accounts property.
 */
namespace Data.models.Response.User.Retrieve
{
    public class SearchAccountResponse
    {
        public AccountInfoResponse[] accounts { get; set; }
    }
}
