// Stand-in for the company's backend API: the consent operations of the user-identity
// registration service (what RegisterConsentServiceDelegate calls).
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace Backend.Operations
{
    static class RegisterConsentOperations
    {
        /// <summary>The catalogue for ?group=&channel=&language=, nothing given.</summary>
        [Rest("GET", "/register/retrieveConsentAccount")]
        static IResult RetrieveConsents(RestCall call)
        {
            return Uid.Ok(new { Consents = Catalogue(call, null) });
        }

        /// <summary>The same catalogue, with Given as the account (evvanixId in the path) answered it.</summary>
        [Rest("GET", "/register/retrieveConsentIdAccount/")]
        static IResult RetrieveUserConsents(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Id);
            if (user == null)
            {
                return Uid.Error(404, 404, "Account " + call.Id + " not found");
            }

            return Uid.Ok(new { Consents = Catalogue(call, user) });
        }

        static object[] Catalogue(RestCall call, User user)
        {
            string group = call.Query("group");
            string channel = call.Query("channel");
            string language = call.Query("language");

            return call.Store.Consents
                .Where(c => c.Group == group && c.Language == language && c.Channels.Contains(channel))
                .Select(c => new
                {
                    c.Id,
                    c.Group,
                    c.GroupDescription,
                    c.Title,
                    c.Description,
                    c.Language,
                    c.Required,
                    Given = user != null && user.Consents.Any(u => u.Id == c.Id && u.Group == c.Group && u.Given)
                })
                .ToArray<object>();
        }
    }
}
