/*
 * Declares a single ShowMapView member for the branches and payment centers view.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters
{
    public interface IBranchesPaymentsView
    {
        void ShowMapView();
    }
}
