/*
 * Supply picker for the contact flow. SupplyPickerActivity is given the layout, title, list
 * container and texts, and it hands the chosen ListaSuministro to ContactListSupplyPresenter. Once
 * that supply has been made principal, the presenter calls NavigateToContactForm.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Report;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm
{
    /// <summary>
    /// Request or complaint about a supply: the user picks the supply; it becomes the principal supply and the contact form opens. Portrait only.
    /// </summary>
    [Activity(Label = "ContactListSupplyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactListSupplyActivity : SupplyPickerActivity
    {
        private ContactListSupplyPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_contact_list_supply;

        protected override int TitleId => Resource.String.fragment_contact_evvanix;

        protected override int ListContainerId => Resource.Id.contactListFragment;

        protected override int ListTitleId => Resource.String.title_supplylist_contact;

        protected override string ScreenName => "Contacto - Cuentas";

        /// <summary>
        /// OnClickedBack and OnSupplyChosen reach the presenter only through this field, which is
        /// assigned here.
        /// </summary>
        protected override BasePresenter CreatePresenter() => presenter = new ContactListSupplyPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnSupplyChosen(ListaSuministro supply) => presenter.OnSupplySelected(supply);

        /// <summary>
        /// This screen is not finished, so back from the form returns to the list.
        /// </summary>
        public void NavigateToContactForm()
        {
            StartActivity(new Intent(this, typeof(ContactFormReportActivity)));
        }
    }
}
