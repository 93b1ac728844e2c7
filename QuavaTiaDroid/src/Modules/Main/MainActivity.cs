/*
 * Starts the app and acts as the splash screen. It sets up remote config, crash reporting,
 * analytics and the push channel, then hands startup to MainPresenter, which checks the app
 * version and the stored session and calls back one of the navigateTo methods. Links opened
 * through the intent filter with host login or registro-social are passed on to LoginActivity.
 * Results from the update flow and from request code 400 go back to the presenter, either to
 * validate the session or to check the version again. Each navigateTo method starts the next
 * screen and finishes this one, so this screen never stays in the back stack.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using QuavaTia.Droid.App;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.Login;
using QuavaTia.Droid.App.SocialLogin;
using QuavaTia.Droid.Modules.Analytics;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Firebase;
using QuavaTia.Droid.Modules.PrivateZone.ValidateSession;
using QuavaTia.Droid.Modules.PublicZone.Onboarding;
using QuavaTia.Droid.Modules.PublicZone.PublicHome;
using QuavaTia.Droid.Modules.Utils;
using Firebase.Analytics;
using System;
using System.Threading.Tasks;

namespace QuavaTia.Droid.Modules.Main
{
    /// <summary>
    /// Launcher activity. The filter also opens it for VIEW links with the custom scheme and host
    /// login or registro-social, which OnCreate hands to CheckSocialLoginRedirect.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/SplashScreen", MainLauncher = true)]
    [IntentFilter(new string[] { "android.intent.action.VIEW" }, DataScheme = "enelco", DataHosts = new string[] { "login", "registro-social" }, Categories = new string[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" })]
    public class MainActivity : BaseActivity, IMainActivityView
    {
        private MainPresenter mainPresenter;
        private FirebaseAnalytics mFirebaseAnalytics;
        private GenericDialog genericDialog;
        public SocialLoginPresenter socialLoginPresenter;
        public CrashReporting_Android crash;
        

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_main;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Remote config and the crash reporter are created before base.OnCreate, so both exist
            // by the time the presenter below starts the version check.
            RemoteFirebaseAndroid.GetInstance();

            crash = new CrashReporting_Android();

            base.OnCreate(savedInstanceState);
            mainPresenter = new MainPresenter(this);

            // Starts the startup chain: either a remote config fetch, or a direct version check
            // when needCallFirebase is false.
            mainPresenter.ValidateIfNeedCallRmFirebase(this, Intent);
            SetUpPushNotification();
            mFirebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            AnalyticsAndroid.GetInstance();

            // Data is set when the activity is opened by a matching link; a plain launch has none
            // and skips the redirect.
            if (Intent.Data != null)
                CheckSocialLoginRedirect(Intent.Data);

            crash.CrashReportingInit();

            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                // A managed exception that is not a Java exception casts to null here, so the
                // report carries a null exception and only the type name in the message.
                Java.Lang.Exception exception = e.ExceptionObject as Java.Lang.Exception;

                string message = $"UnhandledException: {e.ExceptionObject.GetType().FullName}";
                crash.SendException(exception, message);
            };
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += (s, e) =>
            {
                // The message records Handled as it arrived. Setting it to true afterwards makes
                // the runtime treat the exception as handled instead of ending the process.
                var message = $"AndroidEnvironment.UnhandledExceptionRaiser: {e.Exception}. IsTerminating: {e.Handled}";
                crash.SendException(e.Exception, message);
                e.Handled = true;
                };
            
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A result for request code 4736 is treated as the outcome of the app update flow. Ok
            // moves on to the session check, Canceled and FirstUser run the version check again,
            // and any other result does nothing.
            int updateRequestCode = 4736;
            if (updateRequestCode.Equals(requestCode))
            {
                switch (resultCode)
                {
                    case Result.Ok:
                        Toast.MakeText(this, "Aplicación actualizada", ToastLength.Long).Show();
                        mainPresenter.ValidateSession();
                        break;
                    case Result.Canceled:
                        Toast.MakeText(this, "Actualización de la aplicación cancelada", ToastLength.Long).Show();
                        mainPresenter.ValidateAppVersion(this, Intent);
                        break;
                    case Result.FirstUser:
                        Toast.MakeText(this, "Error en la actualización de la aplicación", ToastLength.Long).Show();
                        mainPresenter.ValidateAppVersion(this, Intent);
                        break;
                }
            }
            else if (requestCode == 400)
            {
                // Any result for request code 400, whatever its result code, goes straight to the
                // session check.
                mainPresenter.ValidateSession();
            }
        }

        private void SetUpPushNotification()
        {
            PushNotification.MyPushNotification.Intance.CreateNotificationChannel(this);
        }

        // A login link with query code=abc opens LoginActivity with extra CODE set to abc; a login
        // link without a non-empty code opens nothing. A registro-social link opens LoginActivity
        // with NewTask and ClearTop and passes the host string under registroSocial. This activity
        // is not finished here, so its own startup flow goes on.
        private void CheckSocialLoginRedirect(Android.Net.Uri data)
        {
            socialLoginPresenter = new SocialLoginPresenter();

            if (data != null)
            {
                if (data.Host == "login")
                {
                    var listQuery = data.QueryParameterNames;
                    var code = "";
                    foreach (string param in listQuery)
                    {
                        if (param.Equals("code"))
                        {
                            code = data.GetQueryParameter(param);
                        }
                    }

                    if (!string.IsNullOrEmpty(code))
                    {
                        Intent intent = new Intent(this, typeof(LoginActivity));
                        intent.PutExtra("CODE", code);
                        StartActivity(intent);
                    }
                }
                else if (data.Host == "registro-social")
                {
                    Intent intent = new Intent(this, typeof(LoginActivity));
                    intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                    intent.PutExtra("registroSocial", data.Host);
                    StartActivity(intent);
                }
            }
        }
        public void navigateToValidateSession()
        {
            var intent = new Intent(this, typeof(ValidateSessionActivity));
            navigate(intent);
        }
       
        public void navigateToLogin()
        {
            var intent = new Intent(this, typeof(LoginActivity));
            navigate(intent);
        }

        public void navigateToOnBoarding()
        {
            var intent = new Intent(this, typeof(OnboardingActivity));
            navigate(intent);
        }

        public void navigateToPublicHome()
        {
            var intent = new Intent(this, typeof(PublicHomeActivity));
            navigate(intent);
        }

        // Finishing right after the start keeps this splash screen out of the back stack, so Back
        // from the next screen does not come back here.
        private void navigate(Intent intent)
        {
            StartActivity(intent);
            Finish();
        }

        protected override void OnDestroy()
        {
            // Clearing the presenter's view makes any later ValidateSession call return before it
            // tries to navigate from a destroyed activity.
            mainPresenter.OnDestroy();
            base.OnDestroy();
        }

        // Non-cancelable dialog whose only button closes the activity, so the user cannot continue
        // past it.
        private void showAlertOfDeviceRooted()
        {
            string message = GetString(Resource.String.root_alert_message);

            Android.App.Dialog customDialog = new Android.App.Dialog(this, Resource.Style.CustomDialog);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.generic_dialog);
            var acceptButton = customDialog.FindViewById<Button>(Resource.Id.accept_dialog_button);
            var messageTextView = customDialog.FindViewById<TextView>(Resource.Id.dialog_message);
            messageTextView.Text = message;
            acceptButton.Click += (sender, args) =>
            {
                customDialog.Dismiss();
                Finish();
            };
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }

        // Non-cancelable dialog. Its button opens the app link from remote config in a browser but
        // leaves the dialog open, so the app cannot be used past this point.
        public void showAlertUpdateApp()
        {
            Android.App.Dialog customDialog = new Android.App.Dialog(this, Resource.Style.CustomDialog);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.update_dialog_layout);
            var updateButton = customDialog.FindViewById<Button>(Resource.Id.accept_update_button);
            updateButton.Click += (sender, args) =>
            {
                Utils.BrowserUtils.OpenBrowser(this, FirebaseRemoteConfigValues.urlApp);
            };
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }

        public void ValidateVersionApp()
        {
            mainPresenter.ValidateAppVersion(this, Intent);
        }

        public string GetApplicationVersion()
        {
            var versionInfo = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0);
            return versionInfo.VersionName;
        }

        public void ValidateSession()
        {
            mainPresenter.ValidateSession();
        }

        // Starts the whitelist fetch without waiting for it. On a rooted device it stops there and
        // leaves the app on this screen; otherwise it moves on to the session check.
        public async Task ValidateSSLCertificate(string message = "Certificado inválido")
        {
            RemoteFirebaseListener remoteFirebaseListener = new RemoteFirebaseListener(this);
            remoteFirebaseListener.FetchWhitelistValues();
            var isDeviceRooted = App.RootManager.RootManager.IsDeviceRooted(this);
            if (isDeviceRooted)
                return;

            ValidateSession();
        }
    }
}
