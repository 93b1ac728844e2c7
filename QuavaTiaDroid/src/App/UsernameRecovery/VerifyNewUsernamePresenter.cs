/*
 * Holds the logic behind the verification-code screen. The prompt text is chosen from
 * DataManager.resetUsername, and the finish-button state follows the code's length. The presenter
 * also chooses between the change and reset verification calls in ValidationAndroid. A single
 * shared instance is created lazily through Instance.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using QuavaTia.Droid.App.Utils;
using System;

namespace QuavaTia.Droid.App.UsernameRecovery
{
    public class VerifyNewUsernamePresenter
    {
        public void SetTextActivity(TextView lblVerifyUsername)
        {
            if(Common.functions.DataManager.resetUsername.Key == "PHONE")
            {
                lblVerifyUsername.Text = "Ingresa el código de verificación que te enviamos al nuevo celular ingresado.";
            }
        }

        public void ClickEnterUsernameNext(Activity activity, string OTPcode, Button btnVerifyUsernameFinish) 
        {
            btnVerifyUsernameFinish.Enabled = false;

            // "CHANGE" in the FLOW extra leads to the change verification. Any other value,
            // including a missing or empty extra, leads to the reset verification.
            string strFlow = activity.Intent.GetStringExtra("FLOW");

            if (!string.IsNullOrEmpty(strFlow))
            {
                if (strFlow.Equals("CHANGE"))
                {
                    ValidationAndroid.VerifyChangeUsername(activity, OTPcode);
                }
                else
                {
                    ValidationAndroid.VerifyResetUsername(activity, OTPcode);
                }
            }
            else
            {
                ValidationAndroid.VerifyResetUsername(activity, OTPcode);
            }

            // The button is enabled again as soon as the verification call returns.
            btnVerifyUsernameFinish.Enabled = true;
        }

        public void TextChangeEditText(Activity activity, EditText txtVerifyUsernameCode, Button btnVerifyUsernameFinish)
        {
            // Exactly six characters enables the button, whatever they are. With five or seven,
            // the button gets the inactive look and is disabled.
            if (txtVerifyUsernameCode.Text.Length == 6)
            {
                btnVerifyUsernameFinish.Background =
                    activity.Resources.GetDrawable(Resource.Drawable.bg_enabled);
                btnVerifyUsernameFinish.SetTextColor(
                    activity.Resources.GetColor(Resource.Color.btn_next_text_hover));
                btnVerifyUsernameFinish.Enabled = true;
            }
            else
            {
                btnVerifyUsernameFinish.Background =
                    activity.Resources.GetDrawable(Resource.Drawable.spinner_bg_blue);
                btnVerifyUsernameFinish.SetTextColor(
                    activity.Resources.GetColor(Resource.Color.btn_next_text_nohover));
                btnVerifyUsernameFinish.Enabled = false;
            }
        }

        private static VerifyNewUsernamePresenter instance = null;

        public static VerifyNewUsernamePresenter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VerifyNewUsernamePresenter();
                }
                return instance;
            }
        }
    }
}
