/*
 * Forwards back and make-turn taps to the products view; after `OnDestroy`, calls made through
 * `view?.` do nothing.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products
{
    public class ProductsPresenter : BasePresenter
    {
        IProductsActivityView view;
        public ProductsPresenter(IProductsActivityView view)
        {
            this.view = view;
        }

        public override void OnDestroy()
        {
            view = null;
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public void OnClickedMakeTurn()
        {
            view?.NavigateToMakeTurn();
        }
    }
}
