/*
 * Declares the blackout summary: five response variants, the first two with a case number, and
 * home navigation. Getters return the supply number, the ServiceResponse and the NewRequestBody.
 */
using Data.models.Response.Case.Create;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.Summary
{
    public interface IPublicSummaryView
    {
        void ShowResponseOne(string numberCase);

        void ShowResponseTwo(string numberCase);

        void ShowResponseThree();

        void ShowResponseFour();

        void ShowResponseFive();

        void NavigateToPublicHome();

        string GetSupplyNumber();

        ServiceResponse GetResponse();

        NewRequestBody GetResponseBody();
    }
}
