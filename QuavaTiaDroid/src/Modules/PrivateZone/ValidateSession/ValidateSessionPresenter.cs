using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Response.User.Create;
using Data.models.Session;
using Data.services.Result;
using Newtonsoft.Json;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.ValidateSession
{
    /// <summary>
    /// Checks the stored session at startup: the refresh token is exchanged for new tokens and the
    /// profile is read again, then the private home opens. A rejected token is tried as the stored
    /// password, and when that fails too the session is closed; a connection or server failure
    /// keeps it and offers a retry.
    /// </summary>
    public class ValidateSessionPresenter : BasePresenter
    {
        private IValidateSessionView view;

        public ValidateSessionPresenter(IValidateSessionView view)
        {
            this.view = view;
        }

        public async void ValidateSession()
        {
            view?.ShowLoading();

            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession == null)
            {
                view?.CloseSession();
                return;
            }

            // The refresh token is kept in the session's Password field.
            ServiceResponse tokenResponse = await BusinessBase<UserBusinessFacade>.Instance.RefreshToken(userSession, "CO");
            if (await SSLExceptionManagerCore.RetrieveResponse(tokenResponse))
            {
                return;
            }

            if (!tokenResponse.Success)
            {
                // The registration, the password recovery and the password change keep the
                // password itself in that field: a rejected token is tried as the password once
                // (a log-in that stores the session anew).
                if (!IsRejection(tokenResponse.StatusCode) || !await LogInWithStoredPassword(userSession))
                {
                    ValidateResponseCode(tokenResponse.StatusCode);
                    return;
                }
            }
            else
            {
                string responseBody = JsonConvert.SerializeObject(tokenResponse.ResponseBody);
                DataSession dataSession = JsonConvert.DeserializeObject<DataSession>(responseBody);
                DataManager.SessionData = dataSession;
                ValidationUtility.UpdateRefreshToken(dataSession.refresh_token);
                ValidationUtility.UpdateTokenId(dataSession.id_token);
            }

            // The profile is read again for the screens that show or send the user's data. The
            // token already proved the session valid, so a failed read keeps the stored profile
            // and only a lost connection stops here.
            ServiceResponse profileResponse = await BusinessBase<LoadUserBusinessFacade>.Instance.AssignGetProfileResponse();
            if (await SSLExceptionManagerCore.RetrieveResponse(profileResponse))
            {
                return;
            }

            if (!profileResponse.Success && profileResponse.StatusCode == ResponseStatusCode.Fail)
            {
                view?.ShowNotConnection();
                return;
            }

            view?.NavigateToHome();
        }

        private static bool IsRejection(int statusCode)
        {
            return statusCode != -1 && statusCode != -999 && statusCode != -888456 && statusCode != -100;
        }

        /// <summary>
        /// A password log-in with the stored username and password; on success the session holds
        /// the refresh token from then on.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> LogInWithStoredPassword(UserSession userSession)
        {
            try
            {
                return await QuavaTia.Droid.App.Utils.LoginUtils.CallServiceLogin(userSession.Username, userSession.Password, false);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// -1 is no connection; -999, -888456 and -100 are failures on the way (exception, server
        /// not reached, HTTP error), so the session is kept. Any other code is a rejection of the
        /// token or the user and closes it.
        /// </summary>
        private void ValidateResponseCode(int statusCode)
        {
            switch (statusCode)
            {
                case -1:
                    view?.ShowNotConnection();
                    break;
                case -999:
                case -888456:
                case -100:
                    view?.ShowRetryError();
                    break;
                default:
                    view?.CloseSession();
                    break;
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
