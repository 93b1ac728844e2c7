/*
 * Declares the supply info fragment's single jump to the supply list.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public interface IResumefragmentInfoSupplyView
    {
        void NavigateToSupplyList();
    }
}
