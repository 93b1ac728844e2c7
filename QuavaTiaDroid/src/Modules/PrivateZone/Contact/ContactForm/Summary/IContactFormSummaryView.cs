/*
 * Declares a contact-form summary screen that reads back a ServiceResponse and a NewRequestBody
 * and shows one of five responses, two of which take a case number. It also shows the supply bar
 * and navigates to resume or payment.
 */
using Data.models.Home;
using Data.models.Response.Case.Create;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Summary
{
    public interface IContactFormSummaryView
    {
        ServiceResponse GetResponse();
        
        NewRequestBody GetResponseBody();

        void ShowResponseOne(string numberCase);

        void ShowResponseTwo(string numberCase);

        void ShowResponseThree();

        void ShowResponseFour();

        void ShowResponseFive();

        void NavigateToResume();

        SupplyPrincipal GetsupplyPrincipal();

        void ShowSupplyBar(string address, string supplyNumber);

        void NavigateToPayment();
    }
}
