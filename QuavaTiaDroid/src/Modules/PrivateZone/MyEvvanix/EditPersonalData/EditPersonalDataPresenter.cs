/*
 * Drives the edit-personal-data screen. SetLocalData reads the stored session from Realm and fills
 * the form, and ValidateFields enables the save button only when all four fields are non-empty.
 * ValidateAndSaveData adds the username and account id and sends the update. On success the cached
 * user data is cleared and reloaded before navigating back; on failure the status code picks an
 * error message. The view is held weakly, so view calls after OnDestroy do nothing.
 */
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Request.User.Update;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.EditPersonalData
{
    public class EditPersonalDataPresenter : BasePresenter
    {
        private UserSession userSession;
        private GetProfileBody userData;
        #region View
        private WeakReference<IEditPersonalDataView> weakView;

        private IEditPersonalDataView View =>
            weakView != null && weakView.TryGetTarget(out IEditPersonalDataView target) ? target : null;
        #endregion

        public EditPersonalDataPresenter(IEditPersonalDataView view)
        {
            weakView = new WeakReference<IEditPersonalDataView>(view);
        }

        public override void OnDestroy()
        {
            weakView = null;
        }

        public void OnClickedBackButton()
        {
            View?.NavigateBack();
        }

        public void SetLocalData()
        {
            // Takes the first stored UserSession; with none, the form stays empty and userSession
            // stays null.
            userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                userData = userSession.userData;
                View?.SetViewData(userData, userSession.TypeDocument);
            }
        }

        public void ValidateFields(string firstName, string lastName, string email, string cellphoneNumber)
        {
            // IsNullOrEmpty treats whitespace as filled, so a field holding only a space still
            // enables the button.
            bool fieldsVerified = !string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(cellphoneNumber);

            View?.SetButtonStatus(fieldsVerified);
        }

        public void ValidateAndSaveData(SetProfileBody userData)
        {
            // Relies on SetLocalData having loaded a session; the username comes from it and the
            // evvanixID from the stored account, not from the form.
            userData.Username = userSession.Username;
            userData.evvanixID = Bussiness.Properties.BusinessConstants.EvvanixID();
            // Called without await, so this method returns once the service call starts, and the
            // loading and result handling continue asynchronously.
            LoadAndCallServices(userData);
        }

        private void ShowErrorMessage(int statusCode)
        {
            string message = string.Empty;

            // -999 maps to the system-error message, -1 to the no-connection message, and every
            // other code to the invalid-data message.
            if (statusCode == -999) message = CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR;
            else if (statusCode == -1) message = CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION;
            else message = CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA;

            View?.ShowErrorMessage(message);
        }

        private async Task LoadAndCallServices(SetProfileBody userData)
        {
            View?.ShowLoading();
            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.SetProfile(userData);
            // When the SSL manager reports the response as handled, only the loading indicator is
            // cleared, with no success or error handling.
            if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
            {
                View?.HideLoading();
                return;
            }
            if (response.Success)
            {
                // Order matters: the cached user data is dropped, the profile is fetched again,
                // and both DataManager flags are set to true before leaving the screen.
                ValidationUtility.DeleteUserDataOnUserSession();
                await BusinessBase<LoadUserBusinessFacade>.Instance.AssignGetProfile();
                DataManager.ReloadViewResumen = true;
                DataManager.SelectedRowSupply = true;
                View?.NavigateBack();
            }
            else
            {
                ShowErrorMessage(response.StatusCode);
            }

            // Runs after both branches; on success it follows NavigateBack.
            View?.HideLoading();
        }
    }
}
