using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Bussiness.Base;
using Bussiness.Facade;
using Common.Exceptions;
using Common.functions;
using Data.models.Request.User.Create;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Main;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Essentials;

namespace QuavaTia.Droid.App.ReverseMerge
{
    /// <summary>
    /// Presenter of the sign-in with a legacy account (DataManager.UniqueIDAccount) that was
    /// merged into an account of the new store. It holds no screen state; views arrive on each
    /// call.
    /// </summary>
    public class ReverseMergePresenter
    {
        private static ReverseMergePresenter instance;
        public static ReverseMergePresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReverseMergePresenter();
                }
                return instance;
            }
        }

        /// <summary>
        /// Enter is enabled while a username is shown and a password typed.
        /// </summary>
        public void TextChangeEditText(Activity activity, TextView txtReverseUser, EditText txtReversePassword, Button btnReverseEnter)
        {
            if (!string.IsNullOrEmpty(txtReverseUser.Text) && !string.IsNullOrEmpty(txtReversePassword.Text))
            {
                btnReverseEnter.Background = activity.Resources.GetDrawable(Resource.Drawable.button_change_password_background);
                btnReverseEnter.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                btnReverseEnter.Enabled = true;
            }
            else
            {
                btnReverseEnter.Background = activity.Resources.GetDrawable(Resource.Drawable.button_requesting);
                btnReverseEnter.SetTextColor(activity.Resources.GetColor(Resource.Color.greyDark));
                btnReverseEnter.Enabled = false;
            }
        }

        /// <summary>
        /// Sends the legacy credentials; the reply signs the user in to the account they were
        /// merged into, which is then stored as the session before the main screen opens.
        /// </summary>
        public async void ClickToRegisterNext(Activity activity, Button btnReverseEnter, EditText txtReversePassword)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                ValidationAndroid.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, activity);
                return;
            }

            btnReverseEnter.Enabled = false;
            LoadingDialog.ViewDialogoLoading(activity);

            ReverseMergeRequest request = new ReverseMergeRequest
            {
                legacyUsername = DataManager.UniqueIDAccount.username,
                legacyPassword = txtReversePassword.Text,
                legacyChannel = DataManager.UniqueIDAccount.legacyChannel,
                channel = "EVVANIX_APP_COL"
            };

            ServiceResponse response = await BusinessBase<UserBusinessFacade>.Instance.ReverseMergeAccount(request);

            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                LoadingDialog.CloseDialogoLoading();
                return;
            }

            try
            {
                if (response.Success)
                {
                    string json = JsonConvert.SerializeObject(response.ResponseBody);
                    ReverseMergeResponse reverseMerge = JsonConvert.DeserializeObject<ReverseMergeResponse>(json);
                    DataManager.EvvanixId = reverseMerge.evvanixId;
                    DataManager.FromUserManagement = true;

                    await LoginUtils.SearchAccountInfo(reverseMerge.accessToken, new GetProfileBody(), DataManager.UniqueIDAccount.username);

                    if (!SSLExceptionManagerCore.IsRunningProcess())
                    {
                        activity.StartActivity(new Intent(activity, typeof(MainActivity)));
                    }
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(response, activity);
                }
            }
            catch (ServiceErrorException ex)
            {
                ValidationAndroid.ShowErrorMessage(ex.Message, activity);
            }
            catch (NoInternetConnectionException ex)
            {
                ValidationAndroid.ShowErrorMessage(ex.Message, activity);
            }
            finally
            {
                LoadingDialog.CloseDialogoLoading();
                btnReverseEnter.Enabled = true;
            }
        }

        /// <summary>
        /// The password is recovered as on the login screen (the legacy site has no reset page
        /// for "CO").
        /// </summary>
        public void ClickRecoverPassword(Activity activity, Button btnReverseRecoverPassword)
        {
            btnReverseRecoverPassword.Enabled = false;
            activity.StartActivity(new Intent(activity, typeof(PasswordRecovery.PasswordRecoveryEnterUsernameActivity)));
            btnReverseRecoverPassword.Enabled = true;
        }
    }
}
