/*
 * Declares a blackout-schedule map screen: permission, GPS and connection checks, map setup and
 * own-position lookup, address autocomplete, and a header and bottom panel for one schedule.
 * Schedules arrive as a List<BlackouSchedule>. GetBlackoutScheduleByTag maps a tag string back to
 * a single BlackouSchedule, which the header and bottom-view members accept.
 */
using Data.models.Response.Address;
using Data.models.Response.Maps;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api;
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule.Map
{
    public interface IBlackoutScheduleMapView
    {
        bool HasLocalizationAccess();

        bool HasGPSAccess();

        bool HasConnection();

        void ShowNotGPS();

        void ShowNotConnection();

        void ShowMapContent();

        void EnableMyLocalization();

        void GetMyPosition();

        void SetUpMapAsync();

        void ShowPermisionDeniedOfLocalization();

        void RequestLocalizationPermision();

        void ShowBlackoutShedulePoints(List<BlackouSchedule> list);

        void ResetPhotoOldMarker();

        BlackouSchedule GetBlackoutScheduleByTag(string tag);

        string GetAutoCompletedOptions();

        void ClearAutoCompleteTextView();

        string GetApiKey();

        void ShowAutoCompletedOptions(string[] predictiveText);

        void ShowSelectedPosition(ApiGeoCode apiGeoCode);

        /// <summary>
        /// The fully qualified name is the same type that the unqualified BlackouSchedule resolves
        /// to through the Maps using directive.
        /// </summary>
        void ShowBlackoutSheduleBottomView(Data.models.Response.Maps.BlackouSchedule blackouSchedule);

        void ShowBlackoutScheduleHeader(BlackouSchedule blackouSchedule);

        void HideBottomView();

        void ShowBottomView();

        void ShowLoading();

        void HideLoading();

        void ShowHeaderEmpty();

        void CallBlackOutSchedule();

        void NavigateToAppSettings();

        void NavigateToGPSSettings();

        void HideKeyboard();

        void DoBack();
    }
}
