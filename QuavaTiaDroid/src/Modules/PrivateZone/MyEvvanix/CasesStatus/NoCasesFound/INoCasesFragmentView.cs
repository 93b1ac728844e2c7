/*
 * Declares one member, NavigateToResume, for the no-cases fragment view.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.NoCasesFound
{
    public interface INoCasesFragmentView
    {
        void NavigateToResume();
    }
}
