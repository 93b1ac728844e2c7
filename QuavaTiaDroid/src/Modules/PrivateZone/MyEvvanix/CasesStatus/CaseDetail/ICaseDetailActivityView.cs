/*
 * Declares a case-detail screen with one text setter per field, from case number to reference.
 * SetCombineTextInView takes a TextView, an int resource ID and a text string.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.CaseDetail
{
    public interface ICaseDetailActivityView
    {
        void SetTitle();

        void SetCaseNumber(string caseNumber);

        void SetAddress(string address);

        void SetClientNumber(string clientNumber);

        void SetReason(string reason);

        void SetStatus(string status);

        void SetAdmissionDate(string admissionDate);

        void SetCanal(string canal);

        void SetDescription(string description);

        void SetReference(string reference);

        void SetCombineTextInView(Android.Widget.TextView view, int resourceId, string text);

        void GoBack();
    }
}
