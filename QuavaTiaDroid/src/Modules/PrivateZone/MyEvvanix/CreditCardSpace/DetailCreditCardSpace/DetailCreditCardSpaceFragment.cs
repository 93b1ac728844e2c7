/*
 * Fills the principal supply's address and client number at once from local data, then asks
 * DetailCreditCardSpacePresenter for the card. The presenter calls back ShowInfo or ShowNoInfo. It
 * also receives the hosting activity as ICreditCardSpaceView, so it can drive the loader there.
 * ShowNoInfo swaps this fragment for NoCreditCardInfoFragment in the same container within one
 * transaction.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Response.CreditCard;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace.CreditCardInfo;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace
{
    /// <summary>
    /// The supply's credit card: approved quota, available quota and used balance. Without a card
    /// the no-information state replaces this fragment.
    /// </summary>
    public class DetailCreditCardSpaceFragment : BaseFragment, IDetailCreditCardSpaceView
    {
        private DetailCreditCardSpacePresenter presenter;

        private TextView addressTextView;
        private TextView clientNumberTextView;
        private TextView spaceTextView;
        private TextView availableTextView;
        private TextView usedTextView;
        private LinearLayout creditCardDetail;

        public override int ProvideLayoutId() => Resource.Layout.fragment_credit_card_space_detail;

        public override void FindViews(View view)
        {
            addressTextView = view.FindViewById<TextView>(Resource.Id.creditCard_address_client);
            clientNumberTextView = view.FindViewById<TextView>(Resource.Id.creditCard_number_client);
            spaceTextView = view.FindViewById<TextView>(Resource.Id.amount_space_credit_card);
            availableTextView = view.FindViewById<TextView>(Resource.Id.amount_available_credit_card);
            usedTextView = view.FindViewById<TextView>(Resource.Id.amount_used_credit_card);
            creditCardDetail = view.FindViewById<LinearLayout>(Resource.Id.creditCardDetail);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // If the host does not implement ICreditCardSpaceView, hostView is null and the loader
            // calls are skipped.
            presenter = new DetailCreditCardSpacePresenter(this, Activity as ICreditCardSpaceView);

            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply != null)
            {
                // Dots are removed, the text is trimmed, the municipality code is appended, then
                // the whole line is lower-cased and title-cased in the current culture. For
                // example, " CALLE 10 NO. 5-20 " with code 11001 becomes "Calle 10 No 5-20,
                // 11001". A null Direccion gives ", 11001".
                addressTextView.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio).ToLower());
                // The client number is the supply code, a dash, and the check digit that
                // ValidationUtility.AddCheckDigitCol derives from that code.
                clientNumberTextView.Text = $"Nº de cliente {supply.CodigoSuministro}-{ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro)}";
            }
            // Without a supply the two text views keep their layout text, and the presenter then
            // reports ShowNoInfo without sending a request.
            presenter.GetDetailCreditCard();
        }

        /// <summary>
        /// The first card is shown; amounts are formatted with the currency symbol.
        /// </summary>
        public void ShowInfo(List<ListDetailCreditCard> getDetailCreditCard)
        {
            // The list must not be empty; the presenter calls this only when Count is above zero.
            // Any cards after the first are ignored.
            var card = getDetailCreditCard[0];
            spaceTextView.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(card.CuotaAprobada);
            availableTextView.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(card.CuotaDisponible);
            usedTextView.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(card.Balance);
            // The detail block is made visible here, once its three amounts are set.
            creditCardDetail.Visibility = ViewStates.Visible;
        }

        public void ShowNoInfo()
        {
            var transaction = Activity.SupportFragmentManager.BeginTransaction();
            // Removal and add happen in one commit, so the container never shows both fragments.
            transaction.Remove(this);
            transaction.Add(Resource.Id.fragment_credit_card, new NoCreditCardInfoFragment(), nameof(NoCreditCardInfoFragment));
            transaction.Commit();
        }

        public void GoBack()
        {
            (Activity as ICreditCardSpaceView)?.GoBack();
        }

        public override void OnDestroy()
        {
            // The presenter drops both references, so a response that arrives later skips its view
            // and loader calls.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
