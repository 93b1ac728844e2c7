/*
 * Handles the client number form. It checks the text on each change to drive the button, the error
 * and the hint, and on Next it looks up the supply through SupplyBusinessFacade. The last
 * submitted number is kept in Realm so that LoadData can fill the field in next time. Calls into
 * the view go through view?, because OnDestroy clears it while a lookup may still be running.
 */
using Data.models.ManageLocalData;
using Bussiness.Facade;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using Realms;
using Common.functions;
using System.Linq;
using System;
using QuavaTia.Droid.Modules.SupplyHelp;
using Data.models.Response.Supply.Retrive;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.ValidateSupply
{
    public class ValidateSupplyPaymentPresenter : BasePresenter
    {
        private IValidateSupplyPaymentView view;
        /// <summary>
        /// Copy of the number at submit time, used by SaveLocalData if the view is gone by then.
        /// </summary>
        private string submittedClientNumber;

        public ValidateSupplyPaymentPresenter(IValidateSupplyPaymentView validateSupplyView)
        {
            view = validateSupplyView;
        }

        public void OnClickedBackButton()
        {
            view.NavigateToPublicHome();
        }

        public async void OnClickedNextButton()
        {
            view?.HideKeyBoard();
            // Drops the last two characters of the field; for example, 123456-7 becomes 123456.
            string supplyNumber = view?.GetClientNumber().Substring(0, view.GetClientNumber().Length - 2);
            submittedClientNumber = view?.GetClientNumber();
            view?.ShowLoading();

            ServiceResponse serviceResponse = await SupplyBusinessFacade.Instance.SupplyDetail(supplyNumber, "8");
            if (serviceResponse.Success)
            {
                SupplyDetailResponse result = (SupplyDetailResponse)serviceResponse.ResponseBody;
                view?.NavigateToPublicPayment(result.Body);
                // Saved only after a successful lookup, so a number that failed is not remembered.
                SaveLocalData();
            }
            else
            {
                ValidateStatusCode(serviceResponse.StatusCode);
            }

            // Runs after both outcomes, so the loading dialog closes after a reply either way.
            view?.HideLoading();
        }

        /// <summary>
        /// -999 maps to the system error, -1 to the internet error, and any other code to the
        /// invalid number message.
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
            // An empty field counts as no error, so clearing the text removes the message instead
            // of showing it.
            if (IsClientNumberValid() || string.IsNullOrEmpty(view.GetClientNumber()))
            {
                view?.HideNumberClientError();
            }
            else
            {
                view?.ShowNumberClientError();
            }
        }

        /// <summary>
        /// One check feeds both the button state and the error message.
        /// </summary>
        private bool IsClientNumberValid()
        {
            string clientNumber = view?.GetClientNumber();
            return ValidationUtility.CheckDVCol(clientNumber);

        }

        public void LoadData()
        {
            var localAnonymousUserData = DataManager.RealmInstance.All<AnonymousUserData>().LastOrDefault();
            // A missing record, or a null or empty stored value, becomes an empty string, so the
            // field is always set.
            string numberClient = (localAnonymousUserData != null && localAnonymousUserData.numberClient != null) && (localAnonymousUserData.numberClient != "") ? localAnonymousUserData.numberClient : "";
           
            view?.SetNumberClient(numberClient);
        }

        private void SaveLocalData()
        {
            // Reuses the last stored record or creates one. Only a new object is added; changing
            // an existing managed object inside the write transaction updates it in place.
            var localAnonymousUserData = DataManager.RealmInstance.All<AnonymousUserData>().LastOrDefault();
            using (var transaction = DataManager.RealmInstance.BeginWrite())
            {
                var createNewModel = false;
                if (localAnonymousUserData == null)
                {
                    localAnonymousUserData = new AnonymousUserData();
                    createNewModel = true;
                }
                localAnonymousUserData.numberClient = view?.GetClientNumber() ?? submittedClientNumber;
                if (createNewModel)
                {
                    DataManager.RealmInstance.Add(localAnonymousUserData, update: false);
                }
                transaction.Commit();
            }
        }

        public void ValidateExampleClientText()
        {
            string _numberClient = view?.GetClientNumber();
            if (string.IsNullOrEmpty(_numberClient))
            {
                view.ShowExampleClientText();
                return;
            }
            view.HideExampleClientText();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
