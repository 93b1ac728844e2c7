using Android.Gms.Tasks;
using Bussiness.Base;
using Bussiness.LoadData;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    /// <summary>
    /// Loads the main supply's consumption history and then tells the chart view to display it.
    /// </summary>
    public class ResumeChartPresenter : BasePresenter
    {
        private IResumeChartView view;

        public ResumeChartPresenter(IResumeChartView view)
        {
            this.view = view;
        }

        /// <summary>
        /// async void: exceptions from the load are not observable by the caller, and the view is
        /// called after the await only if OnDestroy has not cleared it meanwhile.
        /// </summary>
        public async void getHistoricalConsumption()
        {
            // With no stored main supply, nothing loads and the chart is never told to show.
            var supply = Common.functions.DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply != null)
            {
                await LoadSupplyPrincipalBusinessFacade.Instance.GetHistoricalConsumption(supply.CodigoSuministro, "MRSEN1");
                view?.ShowChartContent();
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
