/*
 * Declares the chart view's one call to show its content.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    public interface IResumeChartView
    {
        void ShowChartContent();
    }
}
