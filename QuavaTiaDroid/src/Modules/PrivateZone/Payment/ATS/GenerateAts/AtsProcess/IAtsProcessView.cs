/*
 * Declares the ATS process screen. Six getters read the supply number, dates, address, debt and
 * new-date description back as strings. The result leads to SendToResume, SendToApprove or
 * SendToDissaprove. StoreCaseNumber hands a case number string to the view.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsProcess
{
    public interface IAtsProcessView
    {
        void DoBack();

        string GetSupplyNumber();

        string GetInitialDate();

        string GetNewDate();

        string GetAddress();

        string GetSupplyDebt();

        string GetNewDateDescription();

        void SendToResume();

        void SendToApprove();

        void SendToDissaprove();

        void ShowLoading();

        void HideLoading();

        void ShowError();

        void StoreCaseNumber(string caseNumber);
    }
}
