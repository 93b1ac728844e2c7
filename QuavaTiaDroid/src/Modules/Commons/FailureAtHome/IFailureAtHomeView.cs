/*
 * Declares a failure-at-home screen: loading state, ticket text, four step texts, and navigation
 * to report, summary, public home and info. SetFourtyStep differs from its three sibling setters,
 * because it takes no value and returns a TextView, the type SetHourColor accepts along with text.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.Commons.FailureAtHome
{
    public interface IFailureAtHomeView
    {
        void ShowLoading();

        void HideLoading();

        void SetTextAndInformation(string NumberTicket);

        void SetInvisibleComponents();

        void SetFirstStep(string value);

        void SetSecondStep(string value);

        void SetThirtyStep(string value);

        TextView SetFourtyStep();

        void SearchComponents();

        void GetInformationParam();

        void SentToReport();

        void SendToResumen();

        void SendToHomePublic();

        void OnClickInfoButton();

        void NavigateFailureInfo();

        void SetHourColor(TextView view, string text);
    }
}
