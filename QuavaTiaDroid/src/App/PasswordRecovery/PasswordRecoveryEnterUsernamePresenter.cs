/*
 * Holds the logic for the username step as a lazily created singleton, so the activity and
 * presenter share no state beyond the views passed in on each call. A Next tap stores the typed
 * text in DataManager.DocumentNumber, adds the country phone prefix and hands the result to the
 * shared recovery navigation. Text changes turn the field error and the Next button on or off
 * depending on whether the trimmed text is empty.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;
using Android.Views;
using Android.Widget;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Utils;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.PasswordRecovery
{
    public class PasswordRecoveryEnterUsernamePresenter
    {
        private static PasswordRecoveryEnterUsernamePresenter instance;
        /// <summary>
        /// The first read creates the instance and later reads return that same object.
        /// </summary>
        public static PasswordRecoveryEnterUsernamePresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PasswordRecoveryEnterUsernamePresenter();

                }
                return instance;
            }
        }
        public void ClickEnterUsernameNext(Activity activity, EditText txtEnterUsernameUser, Button btnEnterUsernameNext)
        {
            // Disabling first guards against a second tap while navigation starts. The button is
            // enabled again as soon as NavegationRecoverPassword returns, since nothing is
            // awaited.
            btnEnterUsernameNext.Enabled = false;
            // The raw text is stored untrimmed, so " 123 " keeps its spaces here even though the
            // enable check trims them.
            DataManager.DocumentNumber = txtEnterUsernameUser.Text;
            var telephony = TransverseUtilitiesAndroid.AddPrefixToPhoneCO(txtEnterUsernameUser.Text);
            ValidationAndroid.NavegationRecoverPassword(activity, telephony, false);
            btnEnterUsernameNext.Enabled = true;
        }
        public void TextChangeEditText(Activity activity, EditText txtEnterUsername, Button btnEnterUsernameNext, TextInputLayout tilEnterUsername)
        {
            // Any non-blank text counts as valid: "a" enables Next, while "   " trims to length 0
            // and shows the error.
            if (txtEnterUsername.Text.Trim().Length >= 1)
            {
                // Clearing the text and turning ErrorEnabled off removes the error line and the
                // space it took.
                tilEnterUsername.Error = "";
                tilEnterUsername.ErrorEnabled = false;
                tilEnterUsername.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.colorPrimary));
                btnEnterUsernameNext.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_rounded_button_enabled);
                btnEnterUsernameNext.SetTextColor(activity.Resources.GetColor(Resource.Color.colorWhite));
                btnEnterUsernameNext.Enabled = true;
            }
            else
            {
                // Blank input shows this fixed message in the error colour and greys out and
                // disables Next, so ClickEnterUsernameNext cannot run on empty text.
                tilEnterUsername.Error = "Revisa tu usuario, parece que no está correcto";
                tilEnterUsername.ErrorEnabled = true;
                tilEnterUsername.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.errorColor));
                btnEnterUsernameNext.Background = activity.Resources.GetDrawable(Resource.Drawable.bg_rounded_button_disabled);
                btnEnterUsernameNext.SetTextColor(activity.Resources.GetColor(Resource.Color.colorLabel));
                btnEnterUsernameNext.Enabled = false;
            }
        }
    }
}
