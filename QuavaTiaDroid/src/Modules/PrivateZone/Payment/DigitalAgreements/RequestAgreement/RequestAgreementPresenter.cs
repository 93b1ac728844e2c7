/*
 * Drives a screen where a customer turns a supply's debt into an instalment agreement.
 * StartProcess loads the stored supply and user, checks the billing-period flag, then calls
 * SupplyDebt and SimulationAgreement in that order; these fill shared fields that later steps
 * read. When the user picks a plan and ticks both consent boxes, the accept handlers call
 * GenerateDigitalAgreement and, if it succeeds, GenerateAgreementCase. The two toggle pairs track
 * the consent state that decides whether the accept button is enabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Request.Debt.Create;
using Data.models.Response.Agreement.Retrieve;
using Data.models.Response.Debt.Create;
using Data.models.Response.Debt.Retrieve;
using Data.models.Response.Supply.Retrive;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using QuavaTia.Droid.Modules.Core;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement
{
    public class RequestAgreementPresenter : BasePresenter
    {
        private IRequestAgreementView view;
        private SupplyPrincipal supplyPrincipalModel = new SupplyPrincipal();
        private GetDebtsParcelOptionsBodyCOL debtsModel = new GetDebtsParcelOptionsBodyCOL();
        /// <summary>
        /// Created in StartProcess and filled by GenerateDigitalAgreement, so StartProcess must run
        /// before either accept handler; GenerateAgreementCase reads its agreement number.
        /// </summary>
        private DigitalAgreementModel digitalAgreementModel;
        /// <summary>
        /// Stays empty until SimulationAgreement succeeds; OnViewCreated and OnQuotaSelected both
        /// format or parse it.
        /// </summary>
        private string montoTotal = "";
        private GetAgreementSimulationBodyCOL agreementOptionModel = new GetAgreementSimulationBodyCOL();
        public IList<AgreementOptionModel> agreementOptions;

        /// <summary>
        /// Means "the next tap checks the box", so it is the opposite of activeTerms after each
        /// toggle.
        /// </summary>
        public bool checkTerms = true;
        public bool activeTerms = false;

        public bool checkCentralRisk = true;
        public bool activeCentralRisk = false;
        /// <summary>
        /// Fixes '.' as the decimal separator and ',' as the group separator whatever the device
        /// culture, so service amounts such as "1234.50" parse the same way on every phone.
        /// </summary>
        private NumberFormatInfo provider = new NumberFormatInfo

        {
            NumberDecimalSeparator = ".",
            NumberGroupSeparator = ",",

        };
        public bool isBillingPeriod = false;
        private string valorCuotaActual = "";

        public RequestAgreementPresenter(IRequestAgreementView view)
        {
            this.view = view;
        }

        public override void OnDestroy()
        {
            view = null;
        }

        /// <summary>
        /// Async void, so callers cannot await it; exceptions here are not returned to the caller.
        /// The loading indicator is hidden at the end on every path that returns normally.
        /// </summary>
        public async void StartProcess()
        {
            view?.ShowLoading();
            // Supply code and address come from the first stored SupplyPrincipal, which is assumed
            // to exist.
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            digitalAgreementModel = new DigitalAgreementModel();
            LoadSupplyData();
            var responseGeneralData =
               await BusinessBase<SupplyBusinessFacade>.Instance.SupplyGeneralData(supply.CodigoSuministro);
            if (responseGeneralData.Success)
            {
                var generalData = (SupplyGeneralDataResponseFaro)responseGeneralData.ResponseBody;
                // Only the first entry of the supply information list is checked. A true flag
                // stops the flow with an alert, and no debt query or simulation is run.
                var billingPeriod = generalData.Body.ListaInformacionSuministro[0].IndicadorPeriodoFacturacion;
                if (billingPeriod)
                {
                    view.ShowBillingAlert();
                }
                else
                {
                    // Each step runs only if the previous one succeeded. A failing step has
                    // already shown its own alert, so nothing more is shown here.
                    var response = await SupplyDebt();
                    if (response)
                        response = await SimulationAgreement();

                    if (response)
                        OnViewCreated();
                }
            }
            else
            {
                view?.ShowGenericError();
            }
            view.HideLoading();

        }

        public async void OnClickAcceptAgreement()
        {
            view?.ShowLoading();
            // The text of the number-of-quotas label is used as the option number.
            // GenerateDigitalAgreement turns it into a zero-based option.
            bool success = await GenerateDigitalAgreement(view?.GetlblNumberQuotas());
            if (success)
            {
                await GenerateAgreementCase();
            }
            view?.HideLoading();
        }

        public async void OnClickAcceptAgreementOther(string numeroConvenio)
        {
            view?.ShowLoading();
            bool success = await GenerateDigitalAgreement(numeroConvenio);
            if (success)
            {
                await GenerateAgreementCase();
            }
            view?.HideLoading();
        }

        public void OnViewCreated()
        {
            view?.ShowRequestAgreementDisclaimer();
            view?.SetAddress(supplyPrincipalModel.Direccion);
            view?.SetTotalDebt(GetMoneyFormat(montoTotal));
            // Shows the supply code followed by a dash and the check digit that
            // ValidationUtility.AddCheckDigitCol computes from the code.
            view?.SetFormatTextInView(view.SetSupply(), view.GetResourceSupplyNumber(), supplyPrincipalModel.CodigoSuministro + "-" + ValidationUtility.AddCheckDigitCol(supplyPrincipalModel.CodigoSuministro));
            view?.SetTotalDebt(GetMoneyFormat(montoTotal));
        }

        public void OnQuotaButtonSelected(int index)
        {
            // Labels are filled before the summary is shown, so the summary opens with the
            // selected plan's values.
            OnQuotaSelected(index);
            view?.ShowSummaryAgreement();
            view?.ButtonQuotaSelected(index);
        }

        public void LoadSupplyData()
        {
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            var supplyFind = DataManager.RealmInstance.All<ListaSuministro>().ToList().Find(item => item.CodigoSuministro == supply.CodigoSuministro);
            var user = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            supplyPrincipalModel.CodigoSuministro = supply.CodigoSuministro;
            supplyPrincipalModel.Direccion = supply.Direccion;
            // The display name comes from the first stored UserSession; code and address are
            // copied from the stored supply.
            supplyPrincipalModel.Username = user.userData.Nombre;


        }


        private async Task<bool> SupplyDebt()
        {
            var response =
                await BusinessBase<DebtBusinessFacade>.Instance.GetDebtsParcelOptions(supplyPrincipalModel.CodigoSuministro);
            if (response.Success)
            {
                var debtResponse = response.ResponseBody as GetDebtsParcelOptionsResponseCOL;
                // A result code of "0" is treated as success. Any other code, or a failed call,
                // shows the agreement alert and returns false.
                if (debtResponse.Body.CodigoResultado == "0")
                {
                    // NumeroSuministro saved here is the supply number sent by SimulationAgreement
                    // and GenerateDigitalAgreement. TotalDeuda is the amount written into the case
                    // description.
                    debtsModel.TotalDeuda = debtResponse.Body.TotalDeuda;
                    debtsModel.NumeroSuministro = debtResponse.Body.NumeroSuministro;
                }
                else
                {
                    view.ShowAgreementAlert();
                    return false;
                }
            }
            else
            {
                view.ShowAgreementAlert();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Flips the terms box. Checking it enables the accept button only if the central-risk box
        /// is already active. Unchecking always disables the button.
        /// </summary>
        public void OnButtonCheckTermsSelected()
        {
            if (checkTerms)
            {
                activeTerms = true;
                view.CheckTerms();
                OnButtonAgreementActive();
                checkTerms = false;
            }
            else
            {
                view.UncheckTerms();
                OnButtonAgreementInactive();
                activeTerms = false;
                checkTerms = true;
            }
        }

        /// <summary>
        /// Forces the checked state without reading the current one, leaving checkTerms false so
        /// the next toggle unchecks.
        /// </summary>
        public void CheckButtonTerms()
        {
            checkTerms = false;
            activeTerms = true;
            OnButtonAgreementActive();
            view.CheckTerms();
        }

        public void UncheckButtonTerms()
        {
            view.UncheckTerms();
            OnButtonAgreementInactive();
            activeTerms = false;
            checkTerms = true;
        }
        
        /// <summary>
        /// Same as CheckButtonTerms but for the central-risk consent.
        /// </summary>
        public void CheckButtonCentralRisk()
        {
            checkCentralRisk = false;
            activeCentralRisk = true;
            OnButtonAgreementActive();
            view.CheckCentralRisk();
        }

        public void UncheckButtonCentralRisk()
        {
            view.UncheckCentralRisk();
            OnButtonAgreementInactive();
            activeCentralRisk = false;
            checkCentralRisk = true;
        }

        /// <summary>
        /// Mirrors OnButtonCheckTermsSelected for the central-risk box. activeCentralRisk is set
        /// before OnButtonAgreementActive runs, so the AND check sees the new value.
        /// </summary>
        public void OnButtonCheckCentralRisk()
        {
            if (checkCentralRisk)
            {
                activeCentralRisk = true;
                view.CheckCentralRisk();
                OnButtonAgreementActive();
                checkCentralRisk = false;
            }
            else
            {
                view.UncheckCentralRisk();
                OnButtonAgreementInactive();
                checkCentralRisk = true;
                activeCentralRisk = false;
            }
        }

        public void OnButtonAgreementActive()
        {
            // Both consents must be active. With only one active, the button is left in its
            // current state rather than disabled.
            if(activeTerms && activeCentralRisk)
            {
                view.ButtonAgreementActive();
            }
        }

        public void OnButtonAgreementInactive()
        {
            view.ButtonAgreementInactive();
        }

        private async Task<bool> SimulationAgreement()
        {
            // Reset on every call; it is not filled in the code shown.
            agreementOptions = new List<AgreementOptionModel>();
            var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            var response =
                await BusinessBase<AgreementBusinessFacade>.Instance.GetAgreementSimulation(debtsModel.NumeroSuministro, session.userData.Nombre, "0");
            if (response.Success)
            {
                var simulationResponse = response.ResponseBody as GetAgreementSimulationResponseCOL;
                if (simulationResponse.Body.CodigoResultado == "0")
                {
                    var model = new GetAgreementSimulationBodyCOL
                    {
                        CuotaInicial = simulationResponse.Body.CuotaInicial,
                        PlanCuota = simulationResponse.Body.PlanCuota
                    };
                    agreementOptionModel = model;

                    // The total is read from the second plan entry, so the response needs at least
                    // two entries in PlanCuota.
                    montoTotal = agreementOptionModel.PlanCuota[1].MontoTotal;

                    if (agreementOptionModel.CuotaInicial.Count > 0)
                    {
                        var cuotas = new List<string>();
                        foreach (var item in agreementOptionModel.CuotaInicial)
                        {
                            // The number of quotas in each initial-fee option becomes one quota
                            // button in the view, in response order.
                            cuotas.Add(item.NumeroCuotas);
                        }
                        view?.SetNumberQuotas(cuotas);
                    }


                }
                else
                {
                    view.ShowAgreementError();
                    return false;
                }
            }
            else
            {
                view.ShowAgreementError();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses with the '.'-decimal provider and formats as es-CO currency. For example,
        /// "1234.5" becomes 1234.5 and is then formatted. If parsing fails, the raw string is
        /// returned unchanged.
        /// </summary>
        private string GetMoneyFormat(string value)
        {
            try
            {
                var val = Convert.ToDouble(value, provider);
                return GetMoneyFormat(val);
            }
            catch (Exception)
            {
                return value;
            }

        }
        private string GetMoneyFormat(double value)
        {
            CultureInfo culture = new CultureInfo("es-CO", false);
            return value.ToString("C", culture);
        }
        /// <summary>
        /// The total is debt plus instalment value times number of instalments. For example, debt
        /// "1000", quotasNumber "12" and quotasValue "50" give 1000 + 50 × 12 = 1600, returned as
        /// currency. Any parse failure returns an empty string.
        /// </summary>
        private string GetTotalCredit(string totalDebt, string quotasNumber, string quotasValue)
        {
            try
            {
                var debt = Convert.ToDouble(totalDebt, provider);
                var quotas = Convert.ToDouble(quotasValue, provider);
                var totalQuotas = Convert.ToDouble(quotasNumber, provider);

                double totalcredit = debt + (quotas * totalQuotas);
                return GetMoneyFormat(totalcredit);
            }
            catch (Exception)
            {
                return String.Empty;
            }

        }

        private void OnQuotaSelected(int index)
        {
            // Keeps only the text before the first '.'. For example, "150000.75" becomes "150000".
            // float.Parse then uses the current culture, unlike the provider-based parsing used
            // elsewhere.
            var monto = montoTotal.Split(".")[0];
            var totalDebt = float.Parse(monto);
            var initialFee = float.Parse(agreementOptionModel.CuotaInicial[index].Total);
            // The balance after the initial payment. For example, a total of 150000 and an initial
            // fee "30000" give 120000.
            var totalDebtFee = totalDebt - initialFee;

            // The float is turned back into text with the current culture and then parsed again by
            // GetMoneyFormat with the '.' provider.
            view?.SetlblTotalDebt(GetMoneyFormat(totalDebtFee.ToString()));
            view?.SetlblInitialFee(GetMoneyFormat(agreementOptionModel.CuotaInicial[index].Total));
            // The same index is used for CuotaInicial and PlanCuota, so both lists must be in the
            // same order and at least index + 1 long.
            view?.SetlblNumberQuotas(agreementOptionModel.CuotaInicial[index].NumeroCuotas);
            view?.SetlblInterestAgreement(GetMoneyFormat(agreementOptionModel.PlanCuota[index].InteresConvenio));
            view?.SetlblQuotaValue(GetMoneyFormat(agreementOptionModel.PlanCuota[index].ValorCuota));
            // Both links use the shared terms resource, with different linked texts and the
            // numeric arguments 63 and 89.
            view.SetFormatTextTerms(view.SetlblTerms(), view.GetResourceTerms(), view.GetResourceConditions(), 63);
            view.SetFormatTextTerms(view.SetlblCentralRisk(), view.GetResourceTerms(), view.GetResourceCentralRisk(), 89);
            valorCuotaActual = agreementOptionModel.PlanCuota[index].ValorCuota;
        }

        /// <summary>
        /// Sends the chosen option to the debt service. On result code "0" it stores the agreement
        /// number, key and URL, shows the approval, and returns true. Every other outcome,
        /// including having no internet, shows the agreement error and returns false.
        /// </summary>
        public async Task<bool> GenerateDigitalAgreement(string numeroConvenio = "0")
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
                var userInformation = session.userData;
                var datosPersona = new SetDebtsParcelOptionsPersonData
                {
                    Nombre = userInformation.Nombre,
                    ApellidoPaterno = userInformation.ApellidoPaterno,
                    NumeroDocumento = userInformation.NumeroDocumentoIdentidad,
                    NumeroTelefonoMovil = userInformation.TelefonoPrincipal,
                    Sexo = string.Empty,
                    TipoDocumento = userInformation.TipoDocumentoIdentidad,
                    TipoPersona = "Persona Natural"
                };

                var body = new SetDebtsParcelOptionsBodyCOL_Faro
                {
                    CodigoEmpresa = "CO10",
                    NumeroSuministro = debtsModel.NumeroSuministro,
                    TipoConvenio = "082",
                    NumeroOpcion = (Int32.Parse(numeroConvenio)-1).ToString(),
                    CanalAtencion = "APL",
                    ImportePagoInicial = "0",
                    DatosPersona = datosPersona
                };
                var response = await BusinessBase<DebtBusinessFacade>.Instance.SetDebtsParcelOptions(body);

                if (response.Success)
                {
                    var agreementResponse = response.ResponseBody as SetDebtsParcelOptionsResponseCOLFaro;
                    // The null-conditional chain makes a wrong response type or a missing body
                    // fall through to the error, just like a non-zero result code.
                    if (agreementResponse?.Body?.CodigoResultado == "0")
                    {
                        digitalAgreementModel.AgreementNumber = agreementResponse.Body.DatosConvenio.NumeroConvenio;
                        digitalAgreementModel.IdKey = agreementResponse.Body.IDKEY;
                        // The key and URL are also stored in DataManager's static fields, so other
                        // screens can use the PDF after this presenter is destroyed.
                        DataManager.idKeyPDF = agreementResponse.Body.IDKEY;
                        digitalAgreementModel.Url = agreementResponse.Body.URL;
                        DataManager.UrlPDF = agreementResponse.Body.URL;


                        view.ShowAgreementApproved(digitalAgreementModel.AgreementNumber);
                        return true;
                    }
                    view?.ShowAgreementError();
                }
                else
                {
                    view?.ShowAgreementError();
                }
            }
            else
            {
                view.ShowAgreementError();
            }

            return false;
        }

        /// <summary>
        /// Opens a customer case that records the new agreement. It uses the agreement number
        /// stored by GenerateDigitalAgreement, so it is called only after that method succeeds.
        /// </summary>
        private async Task GenerateAgreementCase()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
                var userInformation = session.userData;
                // The description holds the agreement number, total debt, name, document type and
                // number, phone, and today's date in dd-MM-yyyy format.
                var description =
                            $"Convenio: {digitalAgreementModel.AgreementNumber}, Tipo: CONVENIO DIGITAL, " +
                            $"Monto: {debtsModel.TotalDeuda}, Nombre: {userInformation.Nombre} {userInformation.ApellidoPaterno}, " +
                            $" T id: {userInformation.TipoDocumentoIdentidad}, " +
                            $" N id: {userInformation.NumeroDocumentoIdentidad}, Tel: {userInformation.TelefonoPrincipal}, " +
                            $"Fec Crea: {DateTime.Now.ToString("dd-MM-yyyy")}";

                var response = await BusinessBase<CaseBusinessFacade>.Instance.NewRequest(
                    userInformation.Nombre,
                    userInformation.SegundoNombre,
                    userInformation.ApellidoPaterno,
                    userInformation.ApellidoMaterno,
                    userInformation.TelefonoPrincipal,
                    userInformation.TelefonoSecundario,
                    supplyPrincipalModel.Direccion,
                    description,
                    userInformation.Email,
                    "MOT005",
                    "SUBMOT_087",
                    supplyPrincipalModel.CodigoSuministro,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    userInformation.NumeroDocumentoIdentidad,
                    userInformation.TipoDocumentoIdentidad,
                    string.Empty,
                    "Requerimiento",
                    "Cliente Genera Convenio Digital",
                    "ESTA007",
                    "14",
                    "01236000000On9HAAS",
                    "00G1o0000029hQPEAY",
                    "false");

                // A failed case request is only written to the console. The user still sees the
                // approval shown earlier, and no error appears on screen.
                if (!response.Success)
                {
                    Console.WriteLine(response.Message);
                }
            }
            else
            {
                // Without internet no case is created, and the user sees the agreement error even
                // though the agreement was already approved.
                view.ShowAgreementError();
            }
        }
    }

    /// <summary>
    /// A holder pairing an initial fee with its instalment plan. Its fields are internal, so only
    /// code in the same assembly can set them.
    /// </summary>
    public class AgreementOptionModel
    {
        internal InitialFee InitialFee;
        internal InstallmentPlan PlanCuota;
    }
}
