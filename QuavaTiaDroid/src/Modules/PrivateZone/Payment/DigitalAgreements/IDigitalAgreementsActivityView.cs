/*
 * Declares the digital agreements entry screen: supply list, loading, resume navigation and back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements
{
    public interface IDigitalAgreementsActivityView
    {
        void ShowSuppliesList();

        void ShowLoading();

        void HideLoading();

        void NavigateToResume();

        void DoBack();
    }
}
