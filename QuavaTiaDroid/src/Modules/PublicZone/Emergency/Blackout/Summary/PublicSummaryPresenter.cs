/*
 * Chooses which result screen to show from the service response the view holds, and passes the
 * case number to the screens that display one.
 */
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using Java.Util;
using Realms;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.Summary
{
    public class PublicSummaryPresenter : BasePresenter
    {
        private IPublicSummaryView view;
        public PublicSummaryPresenter(IPublicSummaryView publicSummaryView)
        {
            view = publicSummaryView;
        }

        public void CheckStatusCode()
        {
            ServiceResponse response = (view?.GetResponse()).Value;
            // If the view or the response body has no case number, this falls back to an empty
            // string, so the result screens never receive null.
            string numeroCaso = !string.IsNullOrEmpty(view?.GetResponseBody().NumeroCaso) ? view?.GetResponseBody().NumeroCaso : string.Empty;
            // The success check and the status-code switch are independent: a successful response
            // with status code 2 shows both screens, and codes the switch does not list add
            // nothing.
            if (response.Success)
            {
                view?.ShowResponseOne(numeroCaso);
            }

            switch (response.StatusCode)
            {
                case 2:
                    view?.ShowResponseTwo(numeroCaso);
                    break;
                case 3:
                    view?.ShowResponseThree();
                    break;
                case 5:
                    view?.ShowResponseFour();
                    break;
                case 4:
                     view?.ShowResponseFive();
                    break;
            }
        }

        internal virtual void OnClickedResumeButton()
        {
            view?.NavigateToPublicHome();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
