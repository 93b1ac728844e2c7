/*
 * Supply help screen contract whose only action is navigating back.
 */
namespace QuavaTia.Droid.Modules.SupplyHelp
{
    public interface ISupplyHelpView
    {
        void NavigateToBack();
    }
}
