/*
 * Declares a products screen: setup steps (FindViews, SetTitle, SetViewEvents), back, and MakeTurn
 * navigation.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products
{
    public interface IProductsActivityView
    {
        void FindViews();

        void SetTitle();

        void SetViewEvents();

        void DoBack();

        void NavigateToMakeTurn();
    }
}
