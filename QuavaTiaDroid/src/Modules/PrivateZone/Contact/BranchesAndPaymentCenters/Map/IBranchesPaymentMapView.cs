/*
 * Declares a branches and payment-points map screen: location permission and GPS checks with
 * routes to settings, map setup, loading and error states, city and category selections, and
 * address autocomplete. Points arrive as a List<GetPaymentPointsListaPuntosPago> through
 * GetBranchesAndPaymentSuccess and can be read back with GetbranchesPointList. ChangeMarketsList
 * takes a narrowed selection of them.
 */
using System.Collections.Generic;
using Data.models.Response.Payment.Retrieve;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Map
{
    public interface IBranchesPaymentMapView
    {
        void GetBranchesAndPaymentSuccess(List<GetPaymentPointsListaPuntosPago> list);

        void ShowNotGPS();

        void ShowMapContent();

        void ShowPermisionDenied();

        void SetUpMapAsync();

        void StartGPS();

        bool HasLocalizationAccess();

        bool HasGPSAccess();

        void RequestPermision();

        void NavigateToPermisionSettings();

        void DoBack();

        void NavigateToGPSSettings();

        void ShowLoading();

        void HideLoading();

        string getCitySelected();

        string getCategorySelected();

        List<GetPaymentPointsListaPuntosPago> GetbranchesPointList();

        void ChangeMarketsList(List<GetPaymentPointsListaPuntosPago> selectedPointList);

        void ShowInternetError();

        void HideMarkerCard();

        void ShowMapLauncher();

        void ShowSystemError();

        string GetAutoCompletedOptions();

        string GetApiKey();

        void ShowSelectedPosition(ApiGeoCode apiGeoCode);

        /// <summary>
        /// Autocomplete results arrive as a plain string array, and ShowSelectedPosition takes a
        /// single ApiGeoCode.
        /// </summary>
        void ShowAutoCompletedOptions(string[] predictiveText);

        void UpdateCamera();

        void ClearAutoCompleteTextView();
    }
}
