/*
 * SocialAccount pairs a socialId with its socialProvider. RetrieveSocialAccountsResponse holds an
 * array of them, and RetrieveSocialAccountsResponseObject wraps that response in a property also
 * named SocialAccounts.
 */
namespace Data.models.Response.User.Retrieve
{
    public class RetrieveSocialAccountsResponse
    {
        public SocialAccount[] SocialAccounts { get; set; }
    }

    public class RetrieveSocialAccountsResponseObject
    {
        public RetrieveSocialAccountsResponse SocialAccounts { get; set; }
    }

    public class SocialAccount
    {
        public string socialId { get; set; }
        public string socialProvider { get; set; }
    }
}
