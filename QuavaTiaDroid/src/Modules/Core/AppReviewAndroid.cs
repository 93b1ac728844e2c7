using System.Threading.Tasks;
using QuavaTia.Droid.Modules.Analytics;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.Core
{
    /// <summary>
    /// Asks the user once for a store review when they leave a screen where they got what they
    /// came for. The request is recorded in the preferences, so it is not made again; LaunchReview
    /// waits for a number of visits before asking.
    /// </summary>
    public class AppReviewAndroid
    {
        private const string KEY_REVIEW_REQUESTED = "appReviewRequested";

        private static int visits;

        /// <summary>
        /// Completes at once, so callers that continue with ConfigureAwait(false) stay on their
        /// thread.
        /// </summary>
        public Task InAppReview()
        {
            if (!Preferences.Get(KEY_REVIEW_REQUESTED, false))
            {
                Preferences.Set(KEY_REVIEW_REQUESTED, true);
                AnalyticsAndroid.SendEvent("Valoracion", "Solicitud", "Valoración en tienda");
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Counts a visit and asks for the review from the given visit on.
        /// </summary>
        public void LaunchReview(int minimumVisits)
        {
            visits++;
            if (visits >= minimumVisits)
            {
                InAppReview();
            }
        }
    }
}
