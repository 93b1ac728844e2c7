/*
 * Declares the supply list's two exits: delete supply and resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply.ListSupply
{
    public interface IAddSupplyListView
    {
        void NavigateToDeleteSupply();

        void NavigateToResume();

    }
}
