/*
 * Declares Retry plus NavigateToResume for a previous-payments error view.
 */
namespace QuavaTia.Droid.Modules.Commons.PreviousPaymentsError
{
    public interface IPreviousPaymentsErrorFragmentView
    {
        void Retry();

        void NavigateToResume();
    }
}
