/*
 * Turns the contact request's response into one of five summary messages, and offers the way back
 * or on to payment. LoadSummary reads the supply, response and body from the view and tests them
 * in a fixed order, so the first case that matches wins.
 */
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Summary
{
    /// <summary>
    /// Picks the summary message from the request's outcome: filed (with its case number), a
    /// case already open for the same request, or one of the failures.
    /// </summary>
    public class ContactFormSummaryPresenter : BasePresenter
    {
        /// <summary>
        /// Cleared by OnDestroy; the ?. calls then skip the view instead of dereferencing it.
        /// </summary>
        private IContactFormSummaryView view;

        public ContactFormSummaryPresenter(IContactFormSummaryView view)
        {
            this.view = view;
        }

        public void LoadSummary()
        {
            // The supply bar is shown only when the view returns a main supply.
            var supply = view?.GetsupplyPrincipal();
            if (supply != null)
            {
                view?.ShowSupplyBar(supply.Direccion, supply.CodigoSuministro);
            }

            var response = view.GetResponse();
            var body = view.GetResponseBody();
            // A success without a case number falls through. For example, Success with an empty
            // NumeroCaso and result code "1" also fails the second test and ends at the status
            // code checks.
            if (response.Success && !string.IsNullOrEmpty(body?.NumeroCaso))
            {
                view?.ShowResponseOne(body.NumeroCaso);
            }
            else if (body?.CodigoResultado == "1" && !string.IsNullOrEmpty(body.NumeroCaso))
            {
                view?.ShowResponseTwo(body.NumeroCaso);
            }
            else if (response.StatusCode == ResponseStatusCode.Fail)
            {
                view?.ShowResponseThree();
            }
            else if (response.StatusCode == -999)
            {
                view?.ShowResponseFour();
            }
            else
            {
                view?.ShowResponseFive();
            }
        }

        public void OnClickedResume() => view?.NavigateToResume();

        public void OnClickedPayment() => view?.NavigateToPayment();

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
