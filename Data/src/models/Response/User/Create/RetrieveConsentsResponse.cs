/*
 * Carries an array of Consent items under the Consents property.
 */
namespace Data.models.Response.User.Create
{
    public class RetrieveConsentsResponse
    {
        public Consent[] Consents { get; set; }
    }
}
