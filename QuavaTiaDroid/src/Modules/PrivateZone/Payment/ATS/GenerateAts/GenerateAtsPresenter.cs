/*
 * Runs the eligibility check for the due-date extension and stores what the fragments need.
 * StartProcess reads the first SupplyPrincipal from the local Realm store and fills the header. It
 * then loads the supply's general data to get the debt and calls the ATS validation service.
 * ShowResult routes the result code to one view method. The public properties are set along the
 * way and read later by the activity's fragments.
 */
using System.Globalization;
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Payment.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts
{
    /// <summary>
    /// Checks whether the principal supply can have its due date extended and shows the outcome.
    /// The result code of the check picks the state: "0"/"000" allow the request, ERR001 to
    /// ERR011 are the reasons it is refused (see ShowResult), anything else is an error.
    /// </summary>
    public class GenerateAtsPresenter : BasePresenter
    {
        /// <summary>
        /// OnDestroy sets this to null; every call goes through ?. so a screen closed during an
        /// await receives nothing.
        /// </summary>
        private IGenerateAtsActivityView view;

        /// <summary>
        /// Current due date returned by the check ("yyyy-MM-dd"), from which the new date is
        /// counted.
        /// </summary>
        public string DueDate { get; private set; }

        public string SupplyNumber { get; private set; }

        public string Address { get; private set; }

        /// <summary>
        /// Null when no general data entry was loaded; the request step then shows the debt as "0".
        /// </summary>
        public string TotalDebt { get; private set; }

        public GenerateAtsPresenter(IGenerateAtsActivityView view)
        {
            this.view = view;
        }

        public async void StartProcess()
        {
            // The header title is set first, before any data is read.
            view?.SetTitle();
            // Only the first principal supply is used.
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply == null)
            {
                // A missing supply gets the same message as code ERR010, and no service is called.
                view?.ShowAccountInvalid();
                return;
            }

            SupplyNumber = supply.CodigoSuministro;
            // Dots are removed, the street is trimmed and joined with the municipality code, and
            // the result is lowercased, then title-cased for the current culture.
            Address = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio).ToLower());
            view?.SetAddress(Address);
            // The shown number is the supply code, a hyphen, and the check digit computed from
            // that code.
            view?.SetFormatTextInView(view.SetSupply(), view.GetResourceClientNumber(), SupplyNumber + "-" + ValidationUtility.AddCheckDigitCol(SupplyNumber));

            view?.ShowLoading();
            // The debt of the supply's general data, as the summary loads and reads it.
            await BusinessBase<LoadSupplyPrincipalBusinessFacade>.Instance.ChargeDataGeneralData(SupplyNumber);
            // Read from the same supply object after the load is awaited; it is null when there is
            // no general data entry.
            TotalDebt = supply.SupplyGeneralDataFaro.FirstOrDefault()?.TotalBalance;
            ServiceResponse response = await BusinessBase<PaymentBusinessFacade>.Instance.GetValidateATS(SupplyNumber);
            // When the SSL exception manager reports it handled the response, only the loading
            // view is hidden and no result is shown.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            if (!response.Success)
            {
                view?.ShowError();
                return;
            }

            // A body of another type gives null here, so DueDate and the code are both null and
            // ShowResult falls to the error case.
            var body = (response.ResponseBody as GetValidateATSResponse)?.Body;
            // Stored before ShowResult, because ERR004 and the request step read it.
            DueDate = body?.Fecha;
            ShowResult(body?.CodigoResultado);
        }

        private void ShowResult(string code)
        {
            switch (code)
            {
                case "0":
                case "000":
                    view?.ShowProcessAts();
                    break;
                case "ERR001":
                    view?.ShowDebtDifferent();
                    break;
                case "ERR002":
                    view?.ShowWithoutDebt();
                    break;
                case "ERR003":
                    view?.ShowOverdueBill();
                    break;
                case "ERR004":
                    // The due date is reformatted for the message body.
                    view?.ShowOutstandingBalance(ValidationUtility.FormatDateStringToGeneralFormatString(DueDate));
                    break;
                case "ERR005":
                    view?.ShowWithoutFinanceChargesInAccount();
                    break;
                case "ERR006":
                    view?.ShowLegalCollectionValidation();
                    break;
                case "ERR007":
                    view?.ShowAtsPending();
                    break;
                case "ERR008":
                    view?.ShowAtsValid();
                    break;
                case "ERR009":
                    view?.ShowParamIncomplete();
                    break;
                case "ERR010":
                    view?.ShowAccountInvalid();
                    break;
                case "ERR011":
                    view?.ShowSocietyInvalid();
                    break;
                // Covers a null code and any code not listed above.
                default:
                    view?.ShowError();
                    break;
            }
        }

        public void OnClickedRetry()
        {
            // Delegated to the view, which hides its retry panel and then calls StartProcess
            // again.
            view?.Retry();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
