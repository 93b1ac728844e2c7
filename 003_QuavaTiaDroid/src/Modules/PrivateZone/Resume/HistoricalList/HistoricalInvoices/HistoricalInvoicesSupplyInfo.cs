using Android.Content;
using AndroidX.RecyclerView.Widget;
using Data.models.Home;
using Data.models.Response.Common.Retrieve;
using Data.models.Supplies;
using QuavaTia.Droid.Modules.Components;
using QuavaTia.Droid.Modules.PrivateZone.Treatment.TreatmentDetail;
using QuavaTia.Droid.Modules.SupplyChange.SupplyChangeHome.Model;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    /// <summary>
    /// Holds no state or behaviour; the constructor does nothing.
    /// </summary>
    public class HistoricalInvoicesSupplyInfo
    {
        public HistoricalInvoicesSupplyInfo()
        {

        }
    }
}
