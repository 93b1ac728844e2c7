using System.Globalization;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Session;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    /// <summary>
    /// Supply card inside the summary scroll view: greets the user and shows the address and
    /// client number of the principal supply. A tap on the card opens the supply list.
    /// </summary>
    public class ResumeInfoSupply : BaseView
    {
        #region properties
        private IResumefragmentInfoSupplyView view;
        private CardView supplyInfoCardView;
        private TextView supplyUserNameTextView;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        #endregion

        #region constructor
        public ResumeInfoSupply(View layoutView, IResumefragmentInfoSupplyView view)
        {
            this.view = view;
            FindViews(layoutView);
            SetFieldsEvents();
        }

        private void FindViews(View view)
        {
            supplyInfoCardView = view.FindViewById<CardView>(Resource.Id.supplyInfoCardView);
            supplyUserNameTextView = view.FindViewById<TextView>(Resource.Id.supplyUserNameTextView);
            supplyUserAddressTextView = view.FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = view.FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
        }

        private void SetFieldsEvents()
        {
            supplyInfoCardView.Click += (a, b) =>
            {
                // OnDestroy clears view, so a tap after that does nothing.
                this.view?.NavigateToSupplyList();
            };
        }
        #endregion

        #region Info Supply methods

        /// <summary>
        /// Reads the stored session and principal supply. Before the supplies are loaded only the
        /// greeting is filled and the address line says the data is being checked.
        /// </summary>
        public void InitResumeInfoSupply()
        {
            var context = supplyInfoCardView.Context;
            var userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            string name = userSession?.userData?.Nombre;
            supplyUserNameTextView.Text = string.IsNullOrEmpty(name)
                ? context.Resources.GetString(Resource.String.resume_info_supply_hello_text)
                : string.Concat(context.Resources.GetString(Resource.String.resume_info_supply_hello_text), " ", CultureInfo.CurrentCulture.TextInfo.ToTitleCase(name.ToLower()));

            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply == null)
            {
                supplyUserAddressTextView.Text = context.Resources.GetString(Resource.String.resume_info_supply_checking_text);
                supplyClientNumberTextView.Text = string.Empty;
                return;
            }

            // "Av. Central 12" and "Norte" give "Av Central 12, Norte", as on the history screens.
            string address = string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio);
            supplyUserAddressTextView.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(address.ToLower());
            supplyClientNumberTextView.Text = $"Nº de cliente {supply.CodigoSuministro}-{ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro)}";
        }

        #endregion

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
