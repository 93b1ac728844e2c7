using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Response.User.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Main;
using Plugin.Connectivity;

namespace QuavaTia.Droid.App.Profile
{
    /// <summary>
    /// Presenter of the profile actions that act on the whole account.
    /// </summary>
    public class EditProfilePresenter
    {
        private static EditProfilePresenter instance;
        public static EditProfilePresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EditProfilePresenter();
                }
                return instance;
            }
        }

        /// <summary>
        /// Deletes the signed-in account. On success the local session is closed and the app
        /// starts again from the launch screen, which then finds no session. A failure shows its
        /// message (5555: the profile could not be deleted).
        /// </summary>
        public async Task ClickBtnDeleteUser(Activity activity)
        {
            // Only the first stored account is used; with none stored, a system error is shown
            // before any network call.
            AccountInfo accountInfo = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            if (accountInfo == null)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR, activity);
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, activity);
                return;
            }

            LoadingDialog.ViewDialogoLoading(activity);

            DeleteAccountRequest request = new DeleteAccountRequest
            {
                metadata = new Metadata
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                }
            };

            // The account is identified by its evvanixId; the request body carries only the
            // metadata.
            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.DeleteAccount(request, accountInfo.evvanixId);

            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            LoadingDialog.CloseDialogoLoading();

            if (response.Success)
            {
                // The session is closed before the launch screen starts, so that screen finds no
                // session.
                ValidationUtility.CloseSession();
                Intent intent = new Intent(activity, typeof(MainActivity));
                // ClearTask drops every screen of the task, so Back cannot return to the deleted
                // profile.
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                activity.StartActivity(intent);
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
            }
        }
    }
}
