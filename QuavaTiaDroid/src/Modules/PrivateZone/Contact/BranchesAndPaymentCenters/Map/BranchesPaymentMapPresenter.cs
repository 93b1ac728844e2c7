/*
 * Drives its view through a fixed sequence. ValidateLocalizationPermision leads to
 * ValidateGpsPermision, which asks the view to set up the map. OnMapReady starts the GPS and loads
 * every payment point once. The view holds the loaded list, and SetPaymentPointsAndBranches reads
 * it back to filter. Address autocomplete and search go through ApiGeoCode. OnDestroy clears the
 * view, and every later call through it becomes a no-op.
 */
using System.Collections.Generic;
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Data.models.Response.Payment.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Map
{
    /// <summary>
    /// Branches and payment points map: checks the location permission and the GPS, loads the
    /// points, filters them by the chosen city and category, and moves the map to a searched
    /// address.
    /// </summary>
    public class BranchesPaymentMapPresenter : BasePresenter
    {
        /// <summary>
        /// Not readonly because OnDestroy sets it to null. That is why the async methods reach it
        /// through ?. once they resume.
        /// </summary>
        private IBranchesPaymentMapView view;

        public BranchesPaymentMapPresenter(IBranchesPaymentMapView view)
        {
            this.view = view;
        }

        public void ValidateLocalizationPermision()
        {
            // Comparing with true treats a null view as no access, so the else branch runs and its
            // ?. call does nothing.
            if (view?.HasLocalizationAccess() == true)
            {
                ValidateGpsPermision();
            }
            else
            {
                view?.RequestPermision();
            }
        }

        public void ValidateGpsPermision()
        {
            if (view?.HasGPSAccess() == true)
            {
                // The map is set up only with both the location permission and the GPS on. Without
                // the GPS the view shows its GPS message instead.
                view?.SetUpMapAsync();
            }
            else
            {
                view?.ShowNotGPS();
            }
        }

        public void OnMapReady()
        {
            view?.StartGPS();
            view?.ShowMapContent();
            LoadPaymentPoints();
        }

        /// <summary>
        /// All points are asked for (no municipality, address or type); the filters work on the
        /// loaded list.
        /// </summary>
        private async void LoadPaymentPoints()
        {
            view?.ShowLoading();
            ServiceResponse response = await BusinessBase<PaymentBusinessFacade>.Instance.GetPaymentPoints(string.Empty, string.Empty, string.Empty);
            // When the SSL manager returns true, the loading is hidden and neither the points nor
            // any error are shown.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            if (response.Success)
            {
                // A successful reply with no body or list gives an empty list, so the view never
                // receives null.
                var points = (response.ResponseBody as GetPaymentPointsResponse)?.Body?.ListaPuntosPago ?? new List<GetPaymentPointsListaPuntosPago>();
                view?.GetBranchesAndPaymentSuccess(points);
                // The full list is stored in the view first and shown unfiltered.
                // SetPaymentPointsAndBranches later reads it back through GetbranchesPointList.
                view?.ChangeMarketsList(points);
            }
            else if (response.StatusCode == ResponseStatusCode.Fail)
            {
                // A Fail status is shown as the internet error; any other failure is shown as the
                // system error.
                view?.ShowInternetError();
            }
            else
            {
                view?.ShowSystemError();
            }
        }

        /// <summary>
        /// The first entry of each spinner is its hint and means "all".
        /// </summary>
        public void SetPaymentPointsAndBranches()
        {
            var points = view?.GetbranchesPointList();
            if (points == null)
            {
                return;
            }

            string city = view.getCitySelected();
            string category = view.getCategorySelected();
            // Cities and categories are taken from the loaded points, so a selection that is not
            // among them, such as the hint entry, turns that filter off. With city "Cali" and the
            // category hint, every Cali point of any type is kept.
            var cities = points.Select(x => x.Ciudad).Distinct().ToList();
            var categories = points.Select(x => x.Tipo).Distinct().ToList();

            var selected = points
                .Where(x => !cities.Contains(city) || x.Ciudad == city)
                .Where(x => !categories.Contains(category) || x.Tipo == category)
                .ToList();

            // The card of a previously tapped marker is hidden before the markers are replaced.
            view.HideMarkerCard();
            view.ChangeMarketsList(selected);
        }

        public void OnPermisionDenied()
        {
            view?.ShowPermisionDenied();
        }

        public void OnAppSettingsAgreeClicked()
        {
            view?.NavigateToPermisionSettings();
        }

        public void OnGPSButtonClicked()
        {
            view?.NavigateToGPSSettings();
        }

        public void OnClickedMarkerClose()
        {
            view?.HideMarkerCard();
        }

        public void OnCliCkedMapLauncherButton()
        {
            view?.ShowMapLauncher();
        }

        public void OnBackClicked()
        {
            view?.DoBack();
        }

        /// <summary>
        /// Suggests addresses once at least three characters are typed.
        /// </summary>
        public async void AutoCompletedTextChange()
        {
            // A null view gives null text, which Suggestions turns into null. A text with no
            // matches also gives null, so ShowAutoCompletedOptions is not called and the
            // suggestions already shown stay.
            string[] suggestions = await ApiGeoCode.Suggestions(view?.GetAutoCompletedOptions(), view?.GetApiKey());
            if (suggestions != null)
            {
                view?.ShowAutoCompletedOptions(suggestions);
            }
        }

        /// <summary>
        /// Moves the map to the chosen suggestion; an address that is not found changes nothing.
        /// </summary>
        public async void OnclickedAutoCompletedOptionsClick()
        {
            string text = view?.GetAutoCompletedOptions();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            view?.ShowLoading();
            ApiGeoCode geoCode = await ApiGeoCode.FindLocated(text, view?.GetApiKey());
            // FindLocated returns null instead of throwing on a failed call, so the loading is
            // always hidden here.
            view?.HideLoading();
            if (geoCode != null)
            {
                view?.ShowSelectedPosition(geoCode);
            }
        }

        public override void OnDestroy()
        {
            // After this every view call is skipped, including those from loads still running.
            view = null;
        }
    }
}
