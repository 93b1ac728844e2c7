/*
 * Declares the ATS screen: supply list, title and events setup, loading, navigation to resume, and
 * back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS
{
    public interface IAtsActivityView
    {
        void ShowSuppliesList();

        void SetTitle();

        void SetViewEvents();

        void ShowLoading();

        void HideLoading();

        void NavigateToResume();

        void DoBack();
    }
}
