/*
 * Declares a single Retry member for an internet-error fragment view.
 */
namespace QuavaTia.Droid.Modules.Commons.InternetError
{
    public interface IInternetErrorFragmentView
    {
        void Retry();
    }
}
