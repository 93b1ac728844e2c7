/*
 * Declares the payment hub's three destinations and back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment
{
    public interface IPaymentView
    {
        void NavigateToPayDocuments();

        void NavigateToDigitalAgreements();

        void NavigateToAts();

        void DoBack();
    }
}
