/*
 * Declares the generate-ATS screen. Besides title, address and loading, it has one Show method per
 * outcome, from a different debt or overdue bill to invalid account or society, plus Retry.
 * SetSupply returns a TextView, which fits the first parameter of SetFormatTextInView.
 * GetResourceClientNumber returns a string like that method's textResource parameter.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts
{
    public interface IGenerateAtsActivityView
    {
        void SetTitle();

        void SetAddress(string addressText);

        TextView SetSupply();

        void OnClickBackLinear();

        void SetFormatTextInView(TextView view, string textResource, string text);

        string GetResourceClientNumber();

        void ShowDebtDifferent();

        void ShowProcessAts();

        void ShowWithoutDebt();

        void ShowOverdueBill();

        /// <summary>
        /// The only outcome that carries data: a date string named fecha.
        /// </summary>
        void ShowOutstandingBalance(string fecha);

        void ShowWithoutFinanceChargesInAccount();

        void ShowLegalCollectionValidation();

        void ShowAtsPending();

        void ShowAtsValid();

        void ShowError();

        void ShowParamIncomplete();

        void ShowAccountInvalid();

        void ShowSocietyInvalid();

        void Retry();

        void ShowLoading();

        void HideLoading();

        /// <summary>
        /// Returns the concrete GenerateAtsPresenter, so this contract depends on that class rather
        /// than on an interface.
        /// </summary>
        GenerateAtsPresenter GetGenerateAtsPresenter();
    }
}
