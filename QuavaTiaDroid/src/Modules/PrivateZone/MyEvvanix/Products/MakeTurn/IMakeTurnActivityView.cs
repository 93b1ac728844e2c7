/*
 * Declares the MakeTurn screen: the same setup trio, back, and Practigiros navigation.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products.MakeTurn
{
    public interface IMakeTurnActivityView
    {
        void FindViews();

        void DoBack();

        void SetTitle();

        void SetViewEvents();

        void NavigatePractigiros();
    }
}
