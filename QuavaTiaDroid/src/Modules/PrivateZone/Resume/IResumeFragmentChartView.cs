/*
 * Declares the chart fragment's jump to historical consumption, with an isSmatmeter flag.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public interface IResumeFragmentChartView
    {
        void NavigateToHistoricalConsumption(bool isSmatmeter);
    }
}
