/*
 * Turns each payment-menu tap into the matching view navigation. It holds the view until OnDestroy
 * clears it.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment
{
    /// <summary>
    /// Forwards the payment menu taps to the view. After OnDestroy the taps do nothing.
    /// </summary>
    public class PaymentPresenter : BasePresenter
    {
        private IPaymentView view;

        public PaymentPresenter(IPaymentView view)
        {
            this.view = view;
        }

        public void OnClickedPayDocuments()
        {
            view?.NavigateToPayDocuments();
        }

        public void OnClickedDigitalAgreements()
        {
            view?.NavigateToDigitalAgreements();
        }

        public void OnClickedAts()
        {
            view?.NavigateToAts();
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            // After this point the null-conditional calls above do nothing.
            view = null;
        }
    }
}
