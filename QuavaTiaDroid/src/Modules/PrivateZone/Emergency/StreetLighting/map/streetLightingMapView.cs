/*
 * Declares a street-lighting map screen: permission, connection and GPS checks, map setup and
 * clearing, marker reset, an address header shown filled or empty, and a confirm button. Points
 * arrive as a List<StreetLightingCO> through ShowMapPoints, and the chosen address arrives as a
 * Resultado through SetAddressResult. Unlike most view interfaces here, its name has no leading I.
 */
using Data.models.Response.Address;
using Data.models.Response.Maps;

using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.StreetLighting.map
{
    public interface StreetLightingMapView
    {
        void ShowNotGPS();

        void ShowNotConnection();

        void ShowMapContent();

        void ShowPermisionDenied();

        void SetUpMapAsync();

        void StartGPS();

        bool HasLocalizationAccess();

        bool HasConnection();

        bool HasGPSAccess();

        void RequestPermision();

        void ShowLoading();

        void HideLoading();

        void ClearMap();

        void ClearOldMarkerClicked();

        void ResetPhotoOldMarker();

        void EnableConfirButton();

        void DisableConfirmButton();

        void ShowHeaderAddres();

        void ShowHeaderEmpty();

        void ShowMapPoints(List<StreetLightingCO> lis);

        void SetAddressResult(Resultado address);

        void NavigateToPermisionSettings();

        void NavigateToGPSSettings();

        void DoBack();

        void NavigateToReportView();
    }
}
