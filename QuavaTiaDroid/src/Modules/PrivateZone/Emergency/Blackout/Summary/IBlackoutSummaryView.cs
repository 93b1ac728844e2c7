/*
 * Declares a blackout summary screen with the same members as IContactFormSummaryView: it reads
 * back a response and request body, shows one of five outcomes (two carrying a case number), shows
 * the supply bar, and navigates to resume or payment.
 */
using Data.models.Home;
using Data.models.Response.Case.Create;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Summary
{
    public interface IBlackoutSummaryView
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
