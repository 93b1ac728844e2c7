/*
 * Holds the pages view for the meter-reading steps and drops that reference in OnDestroy; it makes
 * no calls to the view.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages
{
    public class MeterReadingPagesPresenter : BasePresenter
    {
        private IMeterReadingPagesView view;
        public MeterReadingPagesPresenter(IMeterReadingPagesView meterReadingPages)
        {
            view = meterReadingPages;
        }
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
