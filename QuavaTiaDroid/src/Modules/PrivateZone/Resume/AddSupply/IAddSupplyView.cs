/*
 * Declares the add-supply screen. The client number and measurer number are read back as strings.
 * Each field has its own example text and error show/hide pairs, and the add button is toggled
 * separately. Outcomes are system, internet, invalid data, field and existing-supply errors.
 * Navigation goes to the list, help pages or resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply
{
    public interface IAddSupplyView
    {
        string GetClientNumber();

        string GetMeasurerNumber();

        void EnableAddButton();

        void DisableAddButton();

        void NavigateToListSupply();

        void NavigateToHelpClient();

        void ShowExampleClientText();

        void HideExampleClientText();

        void ShowExampleMeasurerText();

        void HideExampleMeasurerText();

        void NavigateToHelpMeasurer();

        void NavigateToResume();

        void ShowLoading();

        void HideLoading();

        void ShowSystemError();

        void HideNumberClientError();

        void ShowInternetError();

        void ShowNumberClientError();

        void ShowInvalidData();

        void ShowFieldError();

        void ShowExistingSupplyError();

        void HideMeasurerError();

        void ShowMeasurerError();
    }
}
