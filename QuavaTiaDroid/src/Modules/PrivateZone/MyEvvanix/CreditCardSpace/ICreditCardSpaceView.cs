/*
 * Declares loading show and hide, plus back navigation, for the credit card space view.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace
{
    public interface ICreditCardSpaceView
    {
        void ShowLoading();

        void HideLoading();

        void GoBack();
    }
}
