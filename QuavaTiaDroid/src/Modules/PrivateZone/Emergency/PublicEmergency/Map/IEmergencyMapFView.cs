/*
 * Declares a public-emergency map screen: location permission, GPS, connection and
 * fragment-resumed checks, map setup and own position, an address header shown filled or empty, a
 * confirm button, and a search-address panel. SetResultAddress receives a Resultado, while
 * NavigateToReportView takes no arguments.
 */
using Data.models.Response.Address;


namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Map
{
    public interface IEmergencyMapFView
    {
        bool HasLocalizationAccess();

        bool HasGPSAccess();

        bool HasConnection();

        bool GetIsFragmentResumed();

        void ShowNotGPS();

        void ShowNotConnection();

        void ShowMapContent();

        void EnableMyLocalization();

        void GetMyPosition();

        void SetUpMapAsync();

        void ShowPermisionDeniedOfLocalization();

        void RequestLocalizationPermision();

        void ShowLoading();

        void HideLoading();

        void ShowHeaderAddres();

        void ShowHeaderEmpty();

        void EnableConfirButton();

        void DisableConfirmButton();

        void SetResultAddress(Resultado address);

        void NavigateToAppSettings();

        void NavigateToGPSSettings();

        void NavigateToReportView();

        void ShowSearchAddressView();

        void HideSearchAddressView();

        void HideKeyboard();

        void DoBack();
    }
}
