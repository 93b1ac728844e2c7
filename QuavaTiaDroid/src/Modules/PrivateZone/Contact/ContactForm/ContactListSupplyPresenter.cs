/*
 * Turns a supply tap into a change of principal supply, followed by navigation to the contact
 * form.
 */
using System.Threading.Tasks;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm
{
    /// <summary>
    /// The chosen supply becomes the principal one, which the contact form reads.
    /// </summary>
    public class ContactListSupplyPresenter : BasePresenter
    {
        private ContactListSupplyActivity view;

        public ContactListSupplyPresenter(ContactListSupplyActivity view)
        {
            this.view = view;
        }

        /// <summary>
        /// Navigation waits for SelectSupplyPrincipal to finish. If the activity is destroyed in
        /// the meantime, view is null and the loading and navigation calls are skipped.
        /// </summary>
        public async void OnSupplySelected(ListaSuministro supply)
        {
            view?.ShowLoading();
            await SuppliesPresenter.SelectSupplyPrincipal(supply.CodigoSuministro);
            view?.HideLoading();
            view?.NavigateToContactForm();
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
