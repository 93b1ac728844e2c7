/*
 * Shared base for the agreement outcome screens. OnCreate sets the layout from ProvideLayoutId,
 * binds the title bar and the two header views named by the subclass, sets the title and fills the
 * header from the first locally stored principal supply. GoHome returns to HomeActivity.
 * backLinearLayout is protected so a subclass can attach its own back action.
 */
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements
{
    /// <summary>
    /// Base of the agreement outcome screens: the title bar and a header with the principal
    /// supply the agreement is for. A subclass names its header views and wires its back link.
    /// </summary>
    public abstract class AgreementSupplyActivity : BaseActivity
    {
        private TextView titleTextView;
        /// <summary>
        /// Protected so subclasses can wire its click; this class only makes it visible.
        /// </summary>
        protected LinearLayout backLinearLayout;
        private TextView addressTextView;
        private TextView supplyTextView;

        /// <summary>
        /// Read during the base OnCreate, before the subclass's own OnCreate code runs, so it
        /// cannot depend on state the subclass sets there.
        /// </summary>
        protected abstract int AddressViewId { get; }

        protected abstract int SupplyViewId { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            addressTextView = FindViewById<TextView>(AddressViewId);
            supplyTextView = FindViewById<TextView>(SupplyViewId);

            SetTitle();
            LoadSupply();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.online_agreement);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void GoHome()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop brings an existing HomeActivity forward and closes the screens above it;
            // Finish also closes this one.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void SetAddress(string addressText)
        {
            addressTextView.Text = addressText;
        }

        /// <summary>
        /// Returns the view, not its text, as the target for SetFormatTextInView.
        /// </summary>
        public TextView SetSupply() => supplyTextView;

        public string GetResourceSupplyNumber() => GetString(Resource.String.ats_client_number_text);

        public void SetFormatTextInView(TextView view, string textResource, string text)
        {
            // A null format falls back to "{0}", showing the text alone.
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
                // With no stored supply, the header keeps the layout's default text.
                return;
            }
            // Built as in the due-date extension: dots removed, trimmed, joined with the
            // municipality code, lowercased, then title-cased.
            SetAddress(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio).ToLower()));
            // Supply code, a hyphen, and its check digit.
            SetFormatTextInView(SetSupply(), GetResourceSupplyNumber(), supply.CodigoSuministro + "-" + ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro));
        }
    }
}
