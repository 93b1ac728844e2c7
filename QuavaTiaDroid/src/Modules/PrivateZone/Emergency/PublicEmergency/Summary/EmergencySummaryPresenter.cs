/*
 * Mediates the confirmation screen. It tells the view to load its data and then show the header
 * and the case number, and it forwards the button tap. OnDestroy clears the view, so any later
 * calls do nothing.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Summary
{
    public class EmergencySummaryPresenter : BasePresenter
    {
        IEmergencySummaryView view;

        public EmergencySummaryPresenter(IEmergencySummaryView view)
        {
            this.view = view;
        }

        internal void GetAddressAndRequest ()
        {
            view?.GetAddresAndRequest();
            view?.ShowAddresHeader();
            view?.ShowCaseNumber();
        }

        internal void OnResumeClicked ()
        {
            view?.NavigateToResume();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
