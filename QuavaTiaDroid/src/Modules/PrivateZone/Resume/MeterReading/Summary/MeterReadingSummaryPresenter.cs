/*
 * Passes the summary screen's resume action on to its view, and drops that view reference when the
 * screen is destroyed so later clicks reach nothing.
 */
using Android.Content;

using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;


namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Summary
{
    public class MeterReadingSummaryPresenter : BasePresenter
    {
        /// <summary>
        /// Set once by the constructor and cleared to null in OnDestroy.
        /// </summary>
        IMeterReadingSummaryView view;

        public MeterReadingSummaryPresenter(IMeterReadingSummaryView meterReadingSummaryView)
        {
            view = meterReadingSummaryView;
        }

        internal void OnResumeClicked()
        {
            view?.NavigateToResume();
        }

        public override void OnDestroy()
        {
            // After destroy, OnResumeClicked does nothing.
            view = null;
        }
    }
}
