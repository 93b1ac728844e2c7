/*
 * Validates and submits the add-supply form through IAddSupplyView. OnFieldsChanged runs on every
 * edit: it reads both fields back from the view, shows the client error only for a non-empty
 * invalid number, and sets the button from both checks. OnClickedAddButton repeats the checks and
 * sends the request with the stored session's user name. On success it clears the stored supply
 * list and flags the summary before navigating; otherwise the status code picks the error the view
 * shows.
 */
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply
{
    /// <summary>
    /// Links a supply to the account by its client number (with check digit, "1234567-8") and
    /// meter number. The add button is enabled only while both are valid.
    /// </summary>
    public class AddSupplyPresenter : BasePresenter
    {
        private IAddSupplyView view;

        public AddSupplyPresenter(IAddSupplyView view)
        {
            this.view = view;
        }

        private static bool IsClientNumberValid(string clientNumber) => ValidationUtility.CheckDVCol(clientNumber);

        /// <summary>
        /// Any non-blank text passes: "A1" is valid, "   " is not.
        /// </summary>
        private static bool IsMeasurerValid(string measurer) => !string.IsNullOrWhiteSpace(measurer);

        /// <summary>
        /// Errors show only for text already typed; an empty field just keeps the button off.
        /// </summary>
        public void OnFieldsChanged()
        {
            string clientNumber = view?.GetClientNumber();
            string measurer = view?.GetMeasurerNumber();

            // Empty text hides the error instead of showing it, so a cleared field shows no error.
            if (string.IsNullOrEmpty(clientNumber) || IsClientNumberValid(clientNumber))
                view?.HideNumberClientError();
            else
                view?.ShowNumberClientError();

            // Hidden on every edit, because only the server reply with status 22 shows it.
            view?.HideMeasurerError();

            // Both checks must pass; one failing field keeps the button off.
            if (IsClientNumberValid(clientNumber) && IsMeasurerValid(measurer))
                view?.EnableAddButton();
            else
                view?.DisableAddButton();
        }

        public void OnClientFocusChanged(bool hasFocus)
        {
            if (hasFocus)
                view?.ShowExampleClientText();
            else
                view?.HideExampleClientText();
        }

        public void OnMeasurerFocusChanged(bool hasFocus)
        {
            if (hasFocus)
                view?.ShowExampleMeasurerText();
            else
                view?.HideExampleMeasurerText();
        }

        /// <summary>
        /// On success the stored supply list is dropped, so the new supply is loaded with the
        /// others; the summary is built again.
        /// </summary>
        public async void OnClickedAddButton()
        {
            string clientNumber = view?.GetClientNumber();
            string measurer = view?.GetMeasurerNumber();
            // Checked again on click. Failing input opens the generic field dialog instead of the
            // inline errors.
            if (!IsClientNumberValid(clientNumber) || !IsMeasurerValid(measurer))
            {
                view?.ShowFieldError();
                return;
            }

            // With no stored session, a null user name is sent.
            UserSession session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            view?.ShowLoading();
            // Only the meter number is trimmed here; the view already trimmed the client number.
            ServiceResponse response = await BusinessBase<SupplyBusinessFacade>.Instance.AddSupply(session?.Username, string.Empty, clientNumber, measurer.Trim());
            // When the SSL exception manager handles the response, the method stops after hiding
            // the loading dialog.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            if (response.Success)
            {
                ValidationUtility.DeleteListSupply();
                // Both steps run before navigating, so the list screen starts after the stored
                // list is gone.
                DataManager.ReloadViewResumen = true;
                view?.NavigateToListSupply();
                return;
            }

            // Each listed code maps to one view call. Any other code on a failed response shows
            // the invalid-data dialog.
            switch (response.StatusCode)
            {
                case 31:
                    view?.ShowExistingSupplyError();
                    break;
                case 4:
                    view?.ShowNumberClientError();
                    break;
                case 22:
                    view?.ShowMeasurerError();
                    break;
                case -1:
                    view?.ShowInternetError();
                    break;
                case -999:
                    view?.ShowSystemError();
                    break;
                default:
                    view?.ShowInvalidData();
                    break;
            }
        }

        public void OnClickedHelpClient() => view?.NavigateToHelpClient();

        public void OnClickedHelpMeasurer() => view?.NavigateToHelpMeasurer();

        public void OnClickedBackButton() => view?.NavigateToResume();

        public override void OnDestroy()
        {
            // Clearing the view turns the remaining calls of a request still in progress into
            // no-ops.
            view = null;
        }
    }
}
