/*
 * Shows the sign-in step of the reverse merge. The account's username comes from DataManager and
 * is shown read-only when it is known, and the user types a password. Each edit and button click
 * goes to the shared ReverseMergePresenter, along with the views it needs. The activity keeps no
 * state of its own beyond the view references bound in OnCreate.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.TextField;
using System;

namespace QuavaTia.Droid.App.ReverseMerge
{
    /// <summary>
    /// Declaring orientation and screen-size changes keeps Android from recreating the activity on
    /// rotation, and the screen is held in portrait anyway.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ReverseMergeActivity : BaseActivity
    {
        private Button btnReverseEnter, btnReverseRecoverPassword;
        private LinearLayout llReverse;
        private LinearLayout llBtnBack;
        private EditText txtReversePassword;
        private TextInputLayout tilReverseUser;
        private TextView lblNameActivity;
        private TextView txtReverseUser;

        public override int ProvideLayoutId() => Resource.Layout.activity_reversemerge;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());

            btnReverseEnter = FindViewById<Button>(Resource.Id.btnReverseEnter);
            btnReverseRecoverPassword = FindViewById<Button>(Resource.Id.btnReverseRecoverPassword);
            llReverse = FindViewById<LinearLayout>(Resource.Id.llReverse);
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llButtonBack);
            txtReverseUser = FindViewById<TextView>(Resource.Id.txtReverseUserName);
            txtReversePassword = FindViewById<EditText>(Resource.Id.txtReversePassword) ;
            lblNameActivity = FindViewById<TextView>(Resource.Id.nameActivity);

            // With a username known, the field shows it after the "Usuario " label and is made
            // neither focusable nor enabled, so it cannot be edited. With a null or empty username
            // it stays editable, holding whatever the layout gives it.
            if (!string.IsNullOrEmpty(DataManager.UniqueIDAccount.username))
            {
                txtReverseUser.Text = "Usuario " + DataManager.UniqueIDAccount.username;
                txtReverseUser.Focusable = false;
                txtReverseUser.Enabled = false;
            }

            // Every change to the password field calls the presenter with both text fields and the
            // enter button, so the presenter always sees the current inputs and the button it may
            // update.
            txtReversePassword.TextChanged += delegate
			{
				ReverseMergePresenter.Intance.TextChangeEditText(this, txtReverseUser, txtReversePassword, btnReverseEnter);
			};

            btnReverseEnter.Click += delegate
            {
                ReverseMergePresenter.Intance.ClickToRegisterNext(this, btnReverseEnter, txtReversePassword);
            };

            btnReverseRecoverPassword.Click += delegate
            {
                ReverseMergePresenter.Intance.ClickRecoverPassword(this, btnReverseRecoverPassword);
            };

            llBtnBack.Visibility = ViewStates.Visible;
            // The back row is made visible here and only finishes this activity, returning to
            // whichever screen started it.
            llBtnBack.Click += (object sender, EventArgs e) =>
            {
                Finish();
            };

            lblNameActivity.Text = "Iniciar sesión";

            TypographyEvvanix.Intance.SetActivity(this);
        }
    }
}
