/*
 * Declares the disapproved-ATS screen: resume, back, title and body. SetFormatTextInView takes a
 * target TextView, a text resource string and a value string.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsDisapproved
{
    public interface IAtsDisapprovedView
    {
        void NavigateToResume();

        void DoBack();

        void SetTitle();

        void SetBody();

        void SetFormatTextInView(TextView view, string textResource, string text);
    }
}
