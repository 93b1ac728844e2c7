/*
 * Declares what a personal-data editing screen must support. SetViewData fills it from a
 * GetProfileBody plus a separate document string. The screen also toggles loading and its button,
 * shows an error message and goes back.
 */
using Data.models.Response.User.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.EditPersonalData
{
    public interface IEditPersonalDataView
    {
        void NavigateBack();
        void SetViewData(GetProfileBody userData, string document);
        void ValidateAndSaveData();
        void ShowLoading();
        void HideLoading();
        void ShowErrorMessage(string message);
        void SetButtonStatus(bool status);
    }
}
