/*
 * Declares the one call a screen with no card information must provide: going to resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace.CreditCardInfo
{
    public interface INoCreditCardInfoView
    {
        void NavigateToResume();
    }
}
