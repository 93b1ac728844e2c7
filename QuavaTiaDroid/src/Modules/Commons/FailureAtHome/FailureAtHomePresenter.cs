/*
 * Loads the case details for a supply number and fills the failure-at-home screen. Each of the
 * four step timestamps is shown only if present, and a failed response sends the user to reporting
 * instead. The loaded body is kept so it can later be serialized and passed on. OnDestroy clears
 * the view, and every view call after the await checks for null, so a load that finishes after the
 * screen is gone changes nothing.
 */
using Bussiness.Facade;
using Data.models.Response.Case.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;
using System;

namespace QuavaTia.Droid.Modules.Commons.FailureAtHome
{
    public class FailureAtHomePresenter : BasePresenter
    {
        private IFailureAtHomeView view;
        /// <summary>
        /// Null until a successful load; it is replaced on each successful call.
        /// </summary>
        private CaseSearchToDetailBody CaseSearchToDetailBody;
        public FailureAtHomePresenter(IFailureAtHomeView failureAtHomeView) => view = failureAtHomeView;
        public async void LoadInformationAsync(string NumberSuminister)
        {
            view?.ShowLoading();
            var response = await SupplyBusinessFacade.Instance.SupplyFailureAtHome(NumberSuminister);
            if (response.Success)
            {
                var CaseSearchToDetailResponse = (CaseSearchToDetailResponse)response.ResponseBody;
                CaseSearchToDetailBody = CaseSearchToDetailResponse.Body;
                view?.SetTextAndInformation(CaseSearchToDetailBody.NumeroTicket);
                if (!(CaseSearchToDetailBody.InicioDesplazamiento is null))
                {
                    var date = Convert.ToDateTime(CaseSearchToDetailBody.InicioDesplazamiento);
                    // All steps use the same 12-hour format, so for example 14:30 is shown as
                    // "02:30 PM" after the date.
                    view?.SetFirstStep(date.ToString("MM/dd/yyyy hh:mm tt"));
                }
                if (!(CaseSearchToDetailBody.PrevisonLlegada is null))
                {
                    var date = Convert.ToDateTime(CaseSearchToDetailBody.PrevisonLlegada);
                    view?.SetSecondStep(date.ToString("MM/dd/yyyy hh:mm tt"));
                }
                if (!(CaseSearchToDetailBody.LlegadaSitio is null))
                {
                    var date = Convert.ToDateTime(CaseSearchToDetailBody.LlegadaSitio);
                    view?.SetThirtyStep(date.ToString("MM/dd/yyyy hh:mm tt"));
                }
                if (!(CaseSearchToDetailBody.ProjectedRestorationDate is null))
                {
                    // SetFourtyStep's return value is handed to SetHourColor along with the
                    // formatted time.
                    var date = Convert.ToDateTime(CaseSearchToDetailBody.ProjectedRestorationDate);
                    // Like the other steps this is skipped once the view is released.
                    view?.SetHourColor(view.SetFourtyStep(), date.ToString("MM/dd/yyyy hh:mm tt"));
                }
            }
            else
            {
                // No step fields are set on failure; the loading indicator is still hidden below.
                view?.SentToReport();
            }
            // Runs after both branches, so loading ends whether the response succeeded or not.
            view?.HideLoading();
        }

        /// <summary>
        /// Dropping the view lets an in-flight load finish without updating a destroyed screen.
        /// </summary>
        public override void OnDestroy() => view = null;

        public string SerializeObjectCaseSearchToDetailBody()
        {
            // Before any successful load the field is null, and JsonConvert then yields the text
            // "null".
            return JsonConvert.SerializeObject(CaseSearchToDetailBody);
        }

        public void OnClickedInfoButton()
        {
            view.NavigateFailureInfo();
        }
    }
}
