/*
 * Drives the scheduled-outages map screen entirely through the view interface. The three Validate
 * methods form a chain: each one either calls the next or asks the view for the matching prompt,
 * and the chain ends in SetUpMapAsync. When the view reports the map ready, OnMapReady prepares
 * location and asks the view to start the outage load. Address search sends the view's current
 * text and API key to ApiGeoCode. Every view call is null-conditional, so once OnDestroy clears
 * the view, later callbacks and finishing async work do nothing.
 */
using System.Collections.Generic;
using Bussiness.Base;
using Bussiness.Facade;
using Data.models.Response.Maps;
using Data.services.Result;
using Newtonsoft.Json.Linq;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule.Map
{
    /// <summary>
    /// Scheduled outages map: permission, connection and GPS are checked in that order, then the
    /// outages are loaded and drawn. A tapped outage shows its place and dates; an address search
    /// moves the map.
    /// </summary>
    public class BlackoutScheduleMapPresenter : BasePresenter
    {
        private IBlackoutScheduleMapView view;

        public BlackoutScheduleMapPresenter(IBlackoutScheduleMapView view)
        {
            this.view = view;
        }

        public void ValidateLocalizationPermission()
        {
            // The call yields a bool? because of view?, hence the == true. A null view falls to
            // the else branch, whose own view? makes it a no-op.
            if (view?.HasLocalizationAccess() == true)
                ValidateConnection();
            else
                view?.RequestLocalizationPermision();
        }

        public void ValidateConnection()
        {
            if (view?.HasConnection() == true)
                ValidateGPS();
            else
                view?.ShowNotConnection();
        }

        public void ValidateGPS()
        {
            if (view?.HasGPSAccess() == true)
                view?.SetUpMapAsync();
            else
                view?.ShowNotGPS();
        }

        public void OnMapReady()
        {
            // My-location is enabled and the position requested before the content is shown, and
            // the outage load is asked for last.
            view?.EnableMyLocalization();
            view?.GetMyPosition();
            view?.ShowMapContent();
            view?.CallBlackOutSchedule();
        }

        /// <summary>
        /// The outages come as rows of a sheet; the address facade turns them into points.
        /// </summary>
        public async void LoadBlackoutSchedule()
        {
            // The loading indicator is hidden as soon as the request returns, whatever the result,
            // before anything is parsed.
            view?.ShowLoading();
            ServiceResponse response = await BusinessBase<AddressBusinessFacade>.Instance.FindBlackoutSchedule();
            view?.HideLoading();
            // Only a successful response whose body is a JArray is converted. A failure, another
            // body type, a null list or an empty list (e.g. success with [] gives Count 0) all
            // reach ShowHeaderEmpty.
            if (response.Success && response.ResponseBody is JArray rows)
            {
                List<BlackouSchedule> list = BusinessBase<AddressBusinessFacade>.Instance.GetBlackOutCheduletList(rows);
                if (list != null && list.Count > 0)
                {
                    view?.ShowBlackoutShedulePoints(list);
                    return;
                }
            }
            view?.ShowHeaderEmpty();
        }

        public void OnMarkerClicked(string tag)
        {
            // The view maps the marker tag back to its outage. An unknown tag returns before the
            // previous marker is reset, so the current selection stays.
            var blackout = view?.GetBlackoutScheduleByTag(tag);
            if (blackout == null)
            {
                return;
            }
            view?.ResetPhotoOldMarker();
            view?.ShowBlackoutScheduleHeader(blackout);
            view?.ShowBlackoutSheduleBottomView(blackout);
            view?.ShowBottomView();
        }

        public async void AutoCompletedTextChange()
        {
            // The field's current text is the query. A null result leaves the previously shown
            // suggestions in place.
            string[] suggestions = await ApiGeoCode.Suggestions(view?.GetAutoCompletedOptions(), view?.GetApiKey());
            if (suggestions != null)
            {
                view?.ShowAutoCompletedOptions(suggestions);
            }
        }

        public async void OnAutoCompletedOptionClicked()
        {
            // The text is read before the keyboard is hidden. Empty text returns with the field
            // left as it is.
            string text = view?.GetAutoCompletedOptions();
            view?.HideKeyboard();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            ApiGeoCode geoCode = await ApiGeoCode.FindLocated(text, view?.GetApiKey());
            if (geoCode != null)
            {
                // Without a geocoding result the map does not move, but the field is still cleared
                // below.
                view?.ShowSelectedPosition(geoCode);
            }
            view?.ClearAutoCompleteTextView();
        }

        public void OnResultDeniedPermission() => view?.NavigateToAppSettings();

        public void OnEnableGPSClicked() => view?.NavigateToGPSSettings();

        public void OnBackClicked() => view?.DoBack();

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
