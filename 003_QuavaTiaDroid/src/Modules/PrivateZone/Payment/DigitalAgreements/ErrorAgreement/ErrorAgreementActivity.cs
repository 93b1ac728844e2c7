using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ErrorAgreement
{
    /// <summary>
    /// The agreement request failed while being processed; accept returns to the summary.
    /// Portrait only.
    /// </summary>
    [Activity(Label = "ErrorAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ErrorAgreementActivity : BaseActivity, IErrorAgreementActivityView
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView addressTextView;
        private TextView supplyTextView;
        private Button acceptButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_error_process;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            addressTextView = FindViewById<TextView>(Resource.Id.addressAgreementErrorTextView);
            supplyTextView = FindViewById<TextView>(Resource.Id.numberSupplyAgreementErrorTextView);
            acceptButton = FindViewById<Button>(Resource.Id.backToResumeBtn);

            SetTitle();
            LoadSupply();
            OnClickBackLinear();
            OnClickAcceptButton();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.online_agreement);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void OnClickBackLinear()
        {
            backLinearLayout.Click += (sender, e) => Finish();
        }

        public void OnClickAcceptButton()
        {
            acceptButton.Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(HomeActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                Finish();
            };
        }

        public void SetAddress(string addressText)
        {
            addressTextView.Text = addressText;
        }

        public TextView SetSupply() => supplyTextView;

        public string GetResourceSupplyNumber() => GetString(Resource.String.ats_client_number_text);

        public void SetFormatTextInView(TextView view, string textResource, string text)
        {
            view.Text = string.Format(textResource ?? "{0}", text);
        }

        /// <summary>
        /// The header shows the principal supply the agreement is for.
        /// </summary>
        private void LoadSupply()
        {
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply == null)
            {
                return;
            }
            SetAddress(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio).ToLower()));
            SetFormatTextInView(SetSupply(), GetResourceSupplyNumber(), supply.CodigoSuministro + "-" + ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro));
        }
    }
}
