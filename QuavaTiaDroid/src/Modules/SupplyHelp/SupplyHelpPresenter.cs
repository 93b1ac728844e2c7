/*
 * Back handling shared by both help screens: it calls the view's NavigateToBack, and OnDestroy
 * drops the view reference.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.SupplyHelp
{
    public class SupplyHelpPresenter : BasePresenter
    {
        private ISupplyHelpView view;

        public SupplyHelpPresenter(ISupplyHelpView supplyHelpView)
        {
            view = supplyHelpView;
        }

        public void OnClickedBackButton()
        {
            view.NavigateToBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
