namespace QuavaTia.Droid.App.AdobeAnalytics
{
    /// <summary>
    /// The analytics service registered in the dependency container of every screen; the reports
    /// themselves are sent through AdobeHelper.
    /// </summary>
    public class AdobeAnalyticsService
    {
    }
}
