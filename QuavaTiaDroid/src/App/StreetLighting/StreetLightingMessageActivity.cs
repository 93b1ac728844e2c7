/*
 * Shows a street-lighting message screen with a back control in its toolbar and an action button
 * that opens an external chat link. OnCreate inflates the layout, looks up the views, fills the
 * toolbar and wires the clicks, in that order because the later steps use the fields FindViews
 * assigns.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App.StreetLighting
{
    [Activity(Label = "StreetLightingMessageActivity", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class StreetLightingMessageActivity : BaseActivity
    {
        private TextView streetLightingDescriptionText;
        private Button streetLightingActionButton;
        private LinearLayout backLinearLayout;
        private TextView tolbarTitleTextView;
        public override int ProvideLayoutId() => Resource.Layout.activity_street_lighting_message;

        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.btnBackMenu);
            tolbarTitleTextView = FindViewById<TextView>(Resource.Id.lblArticle);
            streetLightingActionButton = FindViewById<Button>(Resource.Id.btnContactUs);
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetUpToolbar();
            SetFieldEvents();
        }

        private void SetUpToolbar()
        {
            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
            // The null-conditional on Resources leaves the title null instead of throwing when
            // Resources is missing.
            tolbarTitleTextView.Text = Resources?.GetString(Resource.String.street_lighting_bubble_link);
        }

        private void SetFieldEvents()
        {
            // Back delegates to OnBackPressed, so it behaves like the system back button.
            backLinearLayout.Click += delegate
            {
                OnBackPressed();
            };
            streetLightingActionButton.Click += delegate
            {
                try
                {
                    // The link carries a fixed phone number and is opened with ACTION_VIEW, so the
                    // system picks the app that handles it.
                    string url = "https://api.whatsapp.com/send/?phone=570000000000&text&app_absent=0";
                    Intent chatWhatsapp = new Intent(Intent.ActionView);
                    chatWhatsapp.SetData(Android.Net.Uri.Parse(url));
                    StartActivity(chatWhatsapp);
                }
                catch (Exception)
                {
                    Toast.MakeText(this, "Whatsapp not installed", ToastLength.Long).Show();
                }

            };
        }
    }
}
