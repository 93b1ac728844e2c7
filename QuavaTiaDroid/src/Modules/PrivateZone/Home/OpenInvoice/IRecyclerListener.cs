/*
 * Callback that receives a debt item together with a CheckBox view.
 */
using Android.Widget;
using Data.models.Response.Debt.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.Home.OpenInvoice
{
    public interface IRecyclerListener
    {
        void listen(GetDebtsByServiceList item, CheckBox view);
    }
}
