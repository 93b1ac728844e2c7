using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Consumption.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Detail
{
    /// <summary>
    /// Loads the smart-meter consumption of the principal supply for a period and turns it into
    /// chart bars. "W" asks for daily values over a week, "D" for hourly values over a day (with
    /// its minimum and maximum) and "H" for the day's time slots. On the detail screen a daily bar
    /// opens that day by hour.
    /// </summary>
    public class SmartMeterDetailPresenter : BasePresenter
    {
        private ISmartMeterDetailView view;
        private readonly Context context;
        private bool isDetailScreen;

        public SmartMeterDetailPresenter(ISmartMeterDetailView view, Context context)
        {
            this.view = view;
            this.context = context;
        }

        public void SetIsDetailScreen(bool isDetailScreen)
        {
            this.isDetailScreen = isDetailScreen;
        }

        private static string GetSupplyNumber()
        {
            return DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault()?.CodigoSuministro;
        }

        /// <summary>
        /// The day's consumption by time slot ("H").
        /// </summary>
        public async void GetDailyConsumption(string startDate, string endDate)
        {
            ServiceResponse response = await BusinessBase<ConsumptionBusinessFacade>.Instance.GetTramosHorarios(GetSupplyNumber(), startDate, endDate);
            if (!response.Success)
            {
                view?.ShowError();
                return;
            }

            var slots = (response.ResponseBody as GetHourlyRangeConsumptionResponse)?.Body?.data?.consumos?
                .Where(x => x.activa != null)
                .SelectMany(x => x.activa)
                .ToList() ?? new List<HourlyRangeConsumptionActiva>();

            var list = slots.Select(x => new GraphicBarComponentDataModel
            {
                value = x.valor,
                text2 = context.GetString(Resource.String.smartmeter_kwh_text),
                text3 = x.dia,
                text4 = x.tramo
            }).ToList();

            ShowBars("H", startDate, endDate, list);
        }

        /// <summary>
        /// Minimum and maximum of the period; a failure only hides the block.
        /// </summary>
        public async void SetMinimumMaximumConsumption(string startDate, string endDate)
        {
            ServiceResponse response = await BusinessBase<ConsumptionBusinessFacade>.Instance.GetMinimoMaximo(GetSupplyNumber(), startDate, endDate);
            var active = (response.ResponseBody as GetMinimumMaximumConsumptionResponse)?.Body?.data?.consumo?.activa;
            if (!response.Success || active == null)
            {
                view?.SetMinMaxValues(false, 0, 0);
                return;
            }
            view?.SetMinMaxValues(true, active.minimo, active.maximo);
        }

        /// <summary>
        /// Daily values for "W" and hourly values for "D".
        /// </summary>
        public async void GetDateRangeConsumption(string periodType, string startDate, string endDate)
        {
            string periodicity = periodType == "W" ? "D" : "H";
            ServiceResponse response = await BusinessBase<ConsumptionBusinessFacade>.Instance.GetConsumoRangoFecha(GetSupplyNumber(), periodicity, startDate, endDate);
            if (!response.Success)
            {
                view?.ShowError();
                return;
            }

            var values = (response.ResponseBody as GetConsumptionDateRangeResponse)?.Body?.data?.consumos?
                .Where(x => x.activa != null)
                .SelectMany(x => x.activa)
                .ToList() ?? new List<ConsumptionDateRangeActiva>();

            var list = values.Select(x => new GraphicBarComponentDataModel
            {
                value = x.valor,
                text2 = context.GetString(Resource.String.smartmeter_kwh_text),
                text3 = x.llave,
                text4 = SmartMeterUtils.GetBarLabel(periodType, x.llave),
                actionOnClick = isDetailScreen && periodType == "W" ? DayAction(x.llave) : null
            }).ToList();

            ShowBars(periodType, startDate, endDate, list);
        }

        /// <summary>
        /// A tap on a day of the week shows that day by hour.
        /// </summary>
        private Action DayAction(string key)
        {
            if (!DateTime.TryParseExact(key, new[] { SmartMeterUtils.DATE_FORMAT, "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day))
            {
                return null;
            }
            return () => view?.ShowInfo("D", SmartMeterUtils.GetStartDate("D", day), SmartMeterUtils.GetEndDate("D", day));
        }

        private void ShowBars(string periodType, string startDate, string endDate, List<GraphicBarComponentDataModel> list)
        {
            if (list.Count == 0)
            {
                view?.ShowEmpty();
                return;
            }
            view?.SetTotalConsumptionTexts(periodType, startDate, endDate, list);
            view?.SetSmartMeterGraphData(list, list.Count);
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
