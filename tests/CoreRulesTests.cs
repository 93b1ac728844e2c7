/*
 * Checks rules in the business, data and common layers that work without the app's screens: the
 * facade's refusal while the country is unset, the offline answer, turning a service error status
 * into a failed response, storing and closing a session in the in-memory Realm, and the client and
 * supply number rules. The assembly attribute turns off parallel runs for the whole test assembly,
 * because these tests and the harness-based ones change shared statics such as the connectivity
 * flag, the backend URL and the default Realm.
 */
using System.Linq;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.Properties;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Plugin.Connectivity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The rules of the data, common and business layers that the jobs rest on and that need no server.
    /// </summary>
    public class CoreRulesTests
    {
        [Fact]
        public async Task FacadeSendsNothingUntilTheAppIsConfigured()
        {
            // With no country set, the app counts as unconfigured, so the facade answers with a
            // failed response and the configuration message without sending anything.
            BusinessBase<SetGeneralDataWhenAppStartBusinessFacade>.SetCountry(null);

            var response = await SupplyBusinessFacade.Instance.AddSupply("ana@example.com", "1", "1234567-8", "M1");

            Assert.False(response.Success);
            Assert.StartsWith("Recuerda parametrizar la app", response.Message);
        }

        [Fact]
        public async Task ServiceCallWithoutNetworkAnswersNoConnection()
        {
            // The finally block puts connectivity back, so later tests in the same process are not
            // left offline even if an assert fails.
            CrossConnectivity.Current.IsConnected = false;
            try
            {
                var response = await UserBusinessFacade.Instance.RetrieveConsents(
                    new RetrieveConsentsRequest { Group = "48", Channel = "EVVANIX_APP_COL", Language = "es_ES" });

                Assert.False(response.Success);
                // An offline call is reported with status -1 and a fixed message, not with an
                // exception.
                Assert.Equal(-1, response.StatusCode);
                Assert.Equal("Dispositivo sin conexión a internet", response.Message);
            }
            finally
            {
                CrossConnectivity.Current.IsConnected = true;
            }
        }

        [Fact]
        public async Task ServiceErrorStatusBecomesAFailedResponse()
        {
            using (var backend = Backend.Server.Start(0))
            {
                // The backend URL is a static setting, so this points every service call made by
                // this test at the backend started just above.
                Data.services.Properties.ServicesConstants.BackendUrl = backend.Url;

                var response = await UserBusinessFacade.Instance.RetrieveUserConsents(
                    new RetrieveConsentsRequest { Group = "48", Channel = "EVVANIX_APP_COL", Language = "es_ES" }, "no-such-account");

                Assert.False(response.Success);
                // An unknown account gives an error status, which comes back as StatusCode -100
                // with the status name, NotFound, as the message.
                Assert.Equal(-100, response.StatusCode);
                Assert.Equal("NotFound", response.Message);
            }
        }

        [Fact]
        public void StoredSessionIsReadBackAndClosed()
        {
            ValidationUtility.SaveUserSession("ana@example.com", "refresh-1", null, "CC");
            ValidationUtility.SaveAccountInfo(new AccountInfoResponse { evvanixId = "EVX-1", email = "ana@example.com" }, "CO");
            ValidationUtility.UpdateRefreshToken("refresh-2");

            Assert.Equal("EVX-1", BusinessConstants.EvvanixID());
            // The stored session keeps the refresh token in its Password field, and Single shows
            // that the update changed the one session rather than adding another.
            Assert.Equal("refresh-2", DataManager.RealmInstance.All<UserSession>().Single().Password);

            // Closing the session removes the stored UserSession and clears the account id, which
            // then reads as an empty string.
            ValidationUtility.CloseSession();

            Assert.Empty(DataManager.RealmInstance.All<UserSession>());
            Assert.Equal(string.Empty, BusinessConstants.EvvanixID());
        }

        /// <summary>
        /// The digit after the hyphen has to match the number's check digit: -4 passes, -5 fails,
        /// and a number with no digit fails.
        /// </summary>
        [Theory]
        [InlineData("800197268-4", true)]
        [InlineData("800197268-5", false)]
        [InlineData("800197268", false)]
        public void ClientNumberMustCarryItsCheckDigit(string clientNumber, bool valid)
        {
            Assert.Equal(valid, ValidationUtility.CheckDVCol(clientNumber));
        }

        [Fact]
        public void SupplyNumberIsSentWithoutSpacesAndCheckDigit()
        {
            // Spaces are removed and the hyphen and the digit after it are dropped, so " 1234
            // 567-8" becomes "1234567".
            Assert.Equal("1234567", ValidationUtility.SupplyCOLCast(" 1234 567-8"));
        }
    }
}
