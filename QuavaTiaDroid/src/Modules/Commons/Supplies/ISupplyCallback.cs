/*
 * Callback with one method, which receives a selected ListaSuministro.
 */
using Data.models.Home;
namespace QuavaTia.Droid.Modules.Commons.Supplies
{
    public interface ISupplyCallback
    {
        void OnSupplySelected(ListaSuministro supply);
    }
}
