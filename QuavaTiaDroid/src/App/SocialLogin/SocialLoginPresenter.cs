/*
 * Completes a social login from the authorization code. The code is exchanged through
 * UserBusinessFacade and the returned session is stored in DataManager. The email claim is read
 * from the id token, and then the account lookup, consent, synchronization and merge checks from
 * LoginUtils run in turn. After each step that can involve the SSL exception handling, the method
 * returns as soon as that handling reports it is running. MainActivity is started only when the
 * consent check and the merge check both pass.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Bussiness.Facade;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Main;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;

namespace QuavaTia.Droid.App.SocialLogin
{
    public class SocialLoginPresenter
    {
        private static SocialLoginPresenter instance;

        /// <summary>
        /// Created on first use and kept for the life of the process.
        /// </summary>
        public static SocialLoginPresenter Instance => instance ?? (instance = new SocialLoginPresenter());

        public async Task PerformSocialLogin(Activity activity, string code, string redirect_uri)
        {
            SocialLoginBody socialLoginBody = SocialLoginBody(code, redirect_uri);
            ServiceResponse response = await Bussiness.Base.BusinessBase<UserBusinessFacade>.Instance.SocialLogin(socialLoginBody,
                "CO");
            // RetrieveResponse returning true ends the method here. An unsuccessful response ends
            // it too, with nothing shown by this method.
            if (await SSLExceptionManagerCore.RetrieveResponse(response, false)) return;
            if (response.Success)
            {
                // ResponseBody is serialized and read back as DataSession, which maps its fields
                // onto that type whatever object the service returned.
                var responseString = JsonConvert.SerializeObject(response.ResponseBody);
                DataSession dataSession = JsonConvert.DeserializeObject<DataSession>(responseString);
                DataManager.SessionData = dataSession;
                DataManager.FromUserManagement = true;
                DataManager.SocialLogin = true;

                GetProfileBody getProfileBody = new GetProfileBody();

                string wsToken = dataSession.id_token;
                JwtSecurityTokenHandler wsTokenHandler = new JwtSecurityTokenHandler();
                // The id token is parsed as a JWT and its first "email" claim is taken. First
                // throws when no such claim exists, and that exception reaches the caller.
                SecurityToken wsJwt = wsTokenHandler.ReadToken(wsToken);
                JwtSecurityToken wsDecodedToken = wsTokenHandler.ReadToken(wsToken) as JwtSecurityToken;
                string emailSocialLogin = wsDecodedToken.Claims.First(claim => claim.Type == "email").Value;

                // The lookup works from the refresh token and the email. The account used next is
                // read back from DataManager.AccountInfoResponse.
                await LoginUtils.SearchAccountInfo(dataSession.refresh_token, getProfileBody, emailSocialLogin);

                if (SSLExceptionManagerCore.IsRunningProcess()) return;
                AccountInfoResponse account = DataManager.AccountInfoResponse;

                var verifyConsentsBool = await LoginUtils.CheckUserConsents(account);
                // If consents are not confirmed, the method stops without navigating.
                if (verifyConsentsBool)
                {
                    var verifySynchronizationBool = await LoginUtils.SalesforceSynchronization(account);
                    if (SSLExceptionManagerCore.IsRunningProcess()) return;
                    // A failed synchronization shows the error dialog but does not stop the
                    // flow; the merge check still runs.
                    if (!verifySynchronizationBool)
                    {
                        MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_SALESFORCE_ERROR);
                    }
                    var verifyMergeAccounts = await LoginUtils.CheckMergeAccounts();
                    if (SSLExceptionManagerCore.IsRunningProcess()) return;
                    // A false merge check ends the method without navigation.
                    if (verifyMergeAccounts)
                    {
                        activity.StartActivity(new Intent(activity, typeof(MainActivity)));
                    }
                }
            }
        }

        private static SocialLoginBody SocialLoginBody(string code, string redirect_uri)
        {
            SocialLoginBody body = new SocialLoginBody
            {
                code = code,
                redirect_uri = redirect_uri
            };
            return body;
        }
    }
}
