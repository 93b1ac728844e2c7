/*
 * Declares the approved-ATS screen's two exits: back and home.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsApproved
{
    public interface IAtsApprovedView
    {
        void DoBack();

        void NavigateToHome();
    }
}
