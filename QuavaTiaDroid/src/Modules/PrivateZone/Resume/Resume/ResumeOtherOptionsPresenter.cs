/*
 * Handles the meter-reading option. It refreshes a token from the stored UserSession, builds a
 * task request for the first stored supply, and asks the self-reading facade for tasks. If at
 * least one task comes back, it navigates to meter reading and records an analytics step. If none
 * come back, it shows a fixed message. If the request fails, the status code decides between an
 * internet error and an invalid-data error.
 */
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Request.SelfReading;
using Data.models.Response.SelfReading;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    public class ResumeOtherOptionsPresenter : BasePresenter
    {
        private IResumeMeterReadingView view;

        public ResumeOtherOptionsPresenter(IResumeMeterReadingView view)
        {
            this.view = view;
        }

        internal async void OnclickedMeterReadingOption()
        {
            view?.ShowLoading();
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            string tokenID = await BusinessBase<SelfReadingBussinesFacade>.Instance.refreshTokenID(userSession);
            // A null or empty token becomes string.Empty, so the request never carries a null
            // Authentication.
            string tokenId = !string.IsNullOrEmpty(tokenID) ?  tokenID : string.Empty;
            var getALTaskModel = GetALTaskModel(tokenId);
            ServiceResponse getALTask = await BusinessBase<SelfReadingBussinesFacade>.Instance.GetALTasks(getALTaskModel );
            if (getALTask.Success)
            {
                GetALTasksResponse response = getALTask.ResponseBody as GetALTasksResponse;
                // Any count of one or more opens meter reading; zero tasks shows the message
                // below.
                if (response.Body.taskDTOs.Count >= 1)
                {
                    // view is called here with ?., like the other calls, so this line is skipped
                    // if OnDestroy ran while the request was pending.
                    view?.NavigateToMeterReading(response, tokenId);
                    AdobeHelper.TrackSelfReading(true, "app:co:selfreading:selfreading:step1", "step1", "step1", "1");
                }
                else
                {
                    string message = "Hoy no corresponde ingresar la lectura de tu medidor. Puedes verificar la  fecha en el módulo de ver factura.";
                    view?.showOutBillyngMessage(message);
                }
            }
            else
            {
                CheckStatusCode(getALTask.StatusCode);
            }
            // Reached after success, the no-task message and the error branch alike.
            view?.HideLoading();
        }

        /// <summary>
        /// Needs a stored SupplyPrincipal, since its CodigoSuministro is read without a null check.
        /// </summary>
        public BodyGetALTaskRequest GetALTaskModel(string tokenID)
        {
            var supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            var supplyID = supplyPrincipal.CodigoSuministro;
            var getALTaskRequest = new BodyGetALTaskRequest
            {
                Authentication = tokenID,
                Country_Code = "COLOMBIA",
                supplyID = supplyID,
                billingCycleOnly = "false"
            };
            return getALTaskRequest;
        }
        /// <summary>
        /// A status of -1 shows the internet error; any other code, such as 500, shows invalid
        /// data.
        /// </summary>
        private void CheckStatusCode(int statusCodeError)
        {
            if (statusCodeError == -1)
            {
                view?.ShowInternetError();
                return;
            }
            else 
            {
                view?.ShowInvalidData();
            }
        }

        /// <summary>
        /// Clearing the view makes the ?. calls after the awaits in OnclickedMeterReadingOption do
        /// nothing.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
