using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Invoice.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Calendar
{
    /// <summary>
    /// Billing calendar: the search is enabled once a month is chosen, and asks for the dates of
    /// that month for the principal supply's reading cycle.
    /// </summary>
    public class InvoicesCalendarPresenter : BasePresenter
    {
        private IInvoicesCalendarView view;

        public InvoicesCalendarPresenter(IInvoicesCalendarView view)
        {
            this.view = view;
        }

        public void OnClickedBackButton()
        {
            view?.NavigateBack();
        }

        /// <summary>
        /// While the spinner shows its hint no month is chosen, so the search stays disabled.
        /// </summary>
        public void OnReasonTypeChanged()
        {
            view?.UpdateReasonValue();
            if (view?.GetReasonType() == view?.GetSpinnerHint())
            {
                view?.DisableNextButton();
            }
            else
            {
                view?.EnableNextButton();
            }
        }

        public void OnClickedSearch()
        {
            GetInvoiceData();
        }

        /// <summary>
        /// The cycle is the supply's reading route and the branch its municipality, both from the
        /// general data loaded for the summary.
        /// </summary>
        public async void GetInvoiceData()
        {
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply == null)
            {
                view?.ShowNotSupply();
                return;
            }

            string month = view?.SetMount();
            if (string.IsNullOrEmpty(month))
            {
                view?.DisableNextButton();
                return;
            }

            string cycle = supply.SupplyGeneralDataFaro.FirstOrDefault()?.RutaLectura ?? string.Empty;

            view?.ShowLoading();
            ServiceResponse response = await BusinessBase<InvoiceBusinessFacade>.Instance.GetCalendar(month, cycle, supply.CodigoMunicipio);
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            if (response.Success)
            {
                var calendar = response.ResponseBody as GetCalendarResponse;
                if (calendar?.Body?.ListaFechas == null || calendar.Body.ListaFechas.Count == 0)
                {
                    view?.ShowErrorMessage(CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
                    return;
                }
                view?.NavigateToSearchInvoicesCalendar(calendar);
            }
            else if (response.StatusCode == ResponseStatusCode.Fail)
            {
                view?.ShowNotConnection();
            }
            else
            {
                view?.ShowRetryError();
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
