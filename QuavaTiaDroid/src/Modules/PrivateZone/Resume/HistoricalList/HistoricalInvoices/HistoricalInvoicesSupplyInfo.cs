/*
 * Declares an empty HistoricalInvoicesSupplyInfo class whose only member is a parameterless
 * constructor.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Data.models.Home;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public class HistoricalInvoicesSupplyInfo
    {
        public HistoricalInvoicesSupplyInfo()
        {

        }
    }
}
