/*
 * Declares one member, Retry, for a general-error fragment view to implement.
 */
namespace QuavaTia.Droid.Modules.Commons.GeneralError
{
    public interface IGeneralErrorFragmentView
    {
        void Retry();
    }
}
