/*
 * Runs the screen where a client number is typed in and checked before the supply lookup. Each
 * edit revalidates the number and turns the error hint, the example text and the submit button on
 * or off. On submit, the number is trimmed and looked up. A hit opens the form with the supply
 * details and stores the full number in the last AnonymousUserData record in Realm; a miss shows
 * an error picked by status code. OnDestroy clears the view, so most calls use null-conditional
 * access.
 */
using System;
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models;
using Data.models.ManageLocalData;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;

using Realms;


namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.ValidateSupply
{
    public class ValidateSupplyPresenter : BasePresenter
    {
        private IValidateSupplyView view;
        public ValidateSupplyPresenter(IValidateSupplyView validateSupplyView)
        {
            view = validateSupplyView;
        }
        public void OnClickedBackButton()
        {
            view.NavigateToPublicHome();
        }

        /// <summary>
        /// Callers cannot await an async void method; the loading indicator is hidden after either
        /// outcome, once the lookup returns.
        /// </summary>
        public async void OnClickedNextButton()
        {
            view?.HideKeyBoard();
            // The last two characters are dropped before the lookup, so "12345678" is sent as
            // "123456", while SaveLocalData stores the untrimmed value.
            string clientNumber = view?.GetClientNumber().Substring(0, (view.GetClientNumber().Length - 2));
            view?.ShowLoading();
            ServiceResponse serviceResponse = await BusinessBase<SupplyBusinessFacade>.Instance.SupplyDetail(clientNumber,"8");
            if (serviceResponse.Success)
            {
                SupplyDetailResponse supplyDetailResponse = (SupplyDetailResponse)serviceResponse.ResponseBody;
                view?.NavigateToPublicForm(supplyDetailResponse.Body);
                SaveLocalData();
            }
            else
            {
                ValidateStatusCode(serviceResponse.StatusCode);
            }
            view?.HideLoading();
        }
        
        /// <summary>
        /// -999 shows the system error and -1 the internet error; every other code, positive ones
        /// included, shows the invalid-data message.
        /// </summary>
        private void ValidateStatusCode(int statusCodeError)
        {
            switch (statusCodeError)
            {
                case -999:
                    view?.ShowSystemError();
                    break;
                case -1:
                    view?.ShowInternetError();
                    break;
                default:
                    view?.ShowInvalidData();
                    break;
            }
        }

        public void OnClickedHelpClientButton()
        {
            view.NavigateToHelpClient();
        }
        internal void OnClickedSearchButton()
        {
            view.OpenSearchClient();
        }

        public void OnSupplyChanged()
        {
            if (IsClientNumberValid())
            {
                view?.EnableSubmitButton();
            }
            else
            {
                view?.DisableSubmitButton();
            }
        }

        public void OnClientNumberChanged()
        {
            // An empty field hides the error so an untouched input is not flagged; the submit
            // button stays disabled through OnSupplyChanged.
            if (IsClientNumberValid() || string.IsNullOrEmpty(view.GetClientNumber()))
            {
                view?.HideNumberClientError();
            }
            else
            {
                view?.ShowNumberClientError();
            }
        }

        private bool IsClientNumberValid()
        {
            string clientNumber = view?.GetClientNumber();
            return ValidationUtility.CheckDVCol(clientNumber);
        }

        private void SaveLocalData()
        {
            // This runs after an awaited lookup, so OnDestroy may already have released the view.
            if (view == null) return;
            AnonymousUserData anonymousUserData = DataManager.RealmInstance.All<AnonymousUserData>().LastOrDefault();

            // Realm allows changes to a managed object only inside a write transaction; an
            // existing record is updated in place, and only a new one is added.
            using (var transaction = DataManager.RealmInstance.BeginWrite())
            {
                bool isNew = false;
                if (anonymousUserData == null)
                {
                    anonymousUserData = new AnonymousUserData();
                    isNew = true;
                }
                anonymousUserData.numberClient = view.GetClientNumber();
                if (isNew) DataManager.RealmInstance.Add(anonymousUserData);
                transaction.Commit();
            }
        }

        public void ValidateExampleClientText()
        {
            string cellphoneNumber = view?.GetClientNumber();
            if (string.IsNullOrEmpty(cellphoneNumber))
            {
                view.ShowExampleClientText();
            }
            else
            {
                view.HideExampleClientText();
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
