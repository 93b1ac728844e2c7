/*
 * Loads the selected supply's data from the local Realm store first and calls the remote facades
 * only when nothing is stored. Each loader checks the SupplyPrincipal record first. It is the
 * first stored row, read with FirstOrDefault. Next it checks the ListaSuministro entry found by
 * supply code, and only when both are empty does it call the service. Fresh results are normalised
 * and stored inside Realm write transactions, in most loaders on both records, so that later calls
 * are served from the store. ChargeListSupplies stores the supply list and then asks
 * ValidationSupplyPrincipalBusinessFacade to assign the principal, which every other loader needs;
 * without it they report -999. The history loaders group records into the current year and the two
 * years before it, and for smart meters GetHistoricalConsumption relies on GetHistoricalInvoices
 * having filled the principal's invoices.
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
using Data.models.Session;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Response.Invoice.Retrieve;
using Data.models.Response.Payment.Retrieve;
using Data.models.Response.Payment_method.Retrieve;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;

namespace Bussiness.LoadData
{
    /// <summary>
    /// Declares no fields of its own. All state lives in the Realm store reached through
    /// DataManager.RealmInstance, so each method reads the current principal and supply list when
    /// it is called. Whatever one loader stores is seen by every later call.
    /// </summary>
    public class LoadSupplyPrincipalBusinessFacade : BusinessBase<LoadSupplyPrincipalBusinessFacade>
    {
        /// <summary>
        /// Funcion para carga de los datos asociados al Servicio GetSuministo(Obtine los suministros)
        /// </summary>
        public async Task<ServiceResponse> ChargeListSupplies()
        {
            // If an exception is thrown, the catch block does not replace this variable, so the
            // method returns whatever object it held at that moment: this fresh one, or the
            // service response assigned further down.
            ServiceResponse getSupplies = new ServiceResponse();
            try
            {
                // Read before the cache check but only used when the service has to be called. If
                // no UserSession row is stored this is null, the Username access below throws, and
                // the catch handles it.
                var userInformation = DataManager.RealmInstance.All<UserSession>()
                    .FirstOrDefault();

                // ToList materialises every stored ListaSuministro, so the list handed back on a
                // cache hit holds the Realm objects read from the store.
                List<ListaSuministro> listSuperBasic =
                    DataManager.RealmInstance.All<ListaSuministro>().ToList();
                // Any stored supply list, even a single entry, counts as a cache hit. The service
                // is skipped and the stored entries are wrapped in a new SuppliesResponse with an
                // empty Header and an OK status.
                if (listSuperBasic?.Count > 0)
                {
                    getSupplies.StatusCode = ResponseStatusCode.OK;
                    getSupplies.Success = true;
                    getSupplies.ResponseBody = new SuppliesResponse
                    {
                        Header = new Data.models.Response.Header(),
                        Body = new SuppliesBody
                        {
                            ListaSuministro = listSuperBasic
                        }
                    };
                    return getSupplies;
                }
                
                // Cache miss: the supply list is requested for the logged-in user's Username.
                getSupplies =
                    await SupplyBusinessFacade.Instance.Supply(userInformation.Username);
                if (getSupplies.Success)
                {
                    var suppliesservice = (SuppliesResponse)getSupplies.ResponseBody;
                    // A successful call that carries a null list is turned into a failure with
                    // status -5 below, which sets it apart from a service error whose own status
                    // code is kept.
                    if (suppliesservice.Body.ListaSuministro != null)
                    {
                        // Entries with a null or empty CodigoSuministro are not stored. The other
                        // loaders in this class find their ListaSuministro by that code, so such
                        // an entry could never be matched.
                        DataManager.RealmInstance.Write(() =>
                        {
                            foreach (var listaSuministro in suppliesservice.Body.ListaSuministro)
                                if (!string.IsNullOrEmpty(listaSuministro.CodigoSuministro))
                                    DataManager.RealmInstance
                                        .Add(listaSuministro);
                        });

                        // Awaited after the write has finished, so the new entries are already in
                        // the store when the principal is assigned. It receives string.Empty
                        // rather than a supply code.
                        await ValidationSupplyPrincipalBusinessFacade.Instance.AssignSupplyPrincipal(string.Empty);
                        return getSupplies;
                    }

                    getSupplies.StatusCode = -5;
                    getSupplies.Success = false;
                    return getSupplies;
                }

                // Service failure: the status code returned by the facade is kept and Success is
                // forced to false.
                getSupplies.StatusCode = getSupplies.StatusCode;
                getSupplies.Success = false;
            }
            catch (Exception ex)
            {
                // Only the message is logged. The value returned after the catch is the response
                // getSupplies held when the exception was thrown.
                Exception(ex);
            }

            return getSupplies;
        }
        
           /// <summary>
        /// Función para carga de los datos asociados al Servicio SuministroDatosGeneral
        /// </summary>
        public async Task<ServiceResponse> ChargeDataGeneralData(string numberSupply)
        {
            // If an exception is thrown, this variable holds whichever response was assigned last,
            // and that response is what the method returns.
            ServiceResponse getDataSupplyGeneralDataResponse = new ServiceResponse();
            try
            {
                var userInformation = DataManager.RealmInstance.All<UserSession>()
                    .FirstOrDefault();
                // Linear search over the whole materialised supply list. The result is null when
                // numberSupply is not stored, and the branches below treat that as an early
                // return.
                var supplyInSuppliesList = DataManager.RealmInstance.All<ListaSuministro>()
                  .ToList().Find(item => item.CodigoSuministro == numberSupply);
                // The principal is the first stored SupplyPrincipal. Its code is never compared
                // with numberSupply, so the general data found or fetched for numberSupply is
                // attached to whichever supply is principal.
                var supplyPrincipal =
                    DataManager.RealmInstance.All<SupplyPrincipal>()
                        .FirstOrDefault();


                SupplyGeneralDataResponseFaro supplyGeneralDataServiceResponse = new SupplyGeneralDataResponseFaro();
                List<ListaInformacionSuministroFaro> listInfoSuministro =
                    new List<ListaInformacionSuministroFaro>();

                // Without a principal nothing is read or fetched, and the method ends with -999
                // and Success false, set at the bottom.
                if (supplyPrincipal != null)
                {
                    // Called on every run that has a principal, with the requested code, before
                    // the cache checks below decide where the data comes from.
                    ValidationUtilityCO.DeleteGeneralData(numberSupply);

                    // General data already on the principal means success with no further work.
                    // Otherwise the list entry is tried next and the service last.
                    if (supplyPrincipal.SupplyGeneralDataFaro.ToList() == null ||
                        supplyPrincipal.SupplyGeneralDataFaro.ToList().Count == 0)
                    {
                        // A code that is not in the stored list ends the call with the default
                        // response created at the top, untouched.
                        if (supplyInSuppliesList == null)
                            return getDataSupplyGeneralDataResponse;

                        // Both caches are empty for this supply, so the remote service is asked.
                        if (supplyInSuppliesList.SupplyGeneralDataFaro.ToList() ==
                            null || supplyInSuppliesList
                                .SupplyGeneralDataFaro.ToList().Count == 0)
                        {
                            getDataSupplyGeneralDataResponse =
                                await SupplyBusinessFacade.Instance.SupplyGeneralData(numberSupply);
                            if (getDataSupplyGeneralDataResponse.Success)
                            {
                                supplyGeneralDataServiceResponse =
                                    (SupplyGeneralDataResponseFaro)getDataSupplyGeneralDataResponse.ResponseBody;
                                // Records are stored only when the list has at least one item. A
                                // successful call with an empty or null list still returns the
                                // service response unchanged, but nothing is cached, so the next
                                // call asks the service again.
                                if (supplyGeneralDataServiceResponse.Body.ListaInformacionSuministro != null && supplyGeneralDataServiceResponse.Body.ListaInformacionSuministro.Count != 0)
                                    DataManager.RealmInstance.Write(() =>
                                    {
                                        // Each record is normalised inside the transaction before
                                        // it is attached. Dates go through
                                        // FormatDateStringToGeneralFormatString, amounts through
                                        // ReturnStringValueOnlyInteger, and text fields through
                                        // ValidationString, so readers of the store get formatted
                                        // values rather than raw service strings.
                                        foreach (var item in supplyGeneralDataServiceResponse.Body
                                            .ListaInformacionSuministro)
                                        {
                                            item.FechaCorte =
                                                ValidationUtility.FormatDateStringToGeneralFormatString(item.FechaCorte);
                                            item.FechaFinalUltimoPeriodo =
                                                ValidationUtility
                                                    .FormatDateStringToGeneralFormatString(
                                                        item.FechaFinalUltimoPeriodo);
                                            item.FechaInicialUltimoPeriodo =
                                                ValidationUtility
                                                    .FormatDateStringToGeneralFormatString(
                                                        item.FechaInicialUltimoPeriodo);
                                            item.FechaUltimoPago =
                                                ValidationUtility
                                                    .FormatDateStringToGeneralFormatString(item.FechaUltimoPago);
                                            item.FechaPrimerVencimiento =
                                                ValidationUtility
                                                    .FormatDateStringToGeneralFormatString(
                                                        item.FechaPrimerVencimiento);
                                            item.FechaSegundoVencimiento =
                                                ValidationUtility
                                                    .FormatDateStringToGeneralFormatString(
                                                        item.FechaSegundoVencimiento);
                                            item.ConsumoUltimoPeriodo =
                                                ValidationUtility.ReturnStringValueOnlyInteger(item
                                                    .ConsumoUltimoPeriodo);
                                            item.TotalBalance =
                                                ValidationUtility.ReturnStringValueOnlyInteger(
                                                    item.TotalBalance);
                                            item.UltimoValorFacturado =
                                                ValidationUtility.ReturnStringValueOnlyInteger(item
                                                    .UltimoValorFacturado);
                                            item.Direccion = ValidationUtility.ValidationString(item.Direccion);
                                            item.EstadoSuministro =
                                                ValidationUtility.ValidationString(item.EstadoSuministro);
                                            item.Estrato = ValidationUtility.ValidationString(item.Estrato);
                                            item.RutaLectura =
                                                ValidationUtility.ValidationString(item.RutaLectura);
                                            item.SaldoTotalExigible =
                                                ValidationUtility.ValidationString(item.SaldoTotalExigible);

                                            item.LugarUltimoPago =
                                                ValidationUtility.ValidationString(item.LugarUltimoPago);
                                            item.IndicadorPeriodoFacturacion = item.IndicadorPeriodoFacturacion;
                                            // General data is attached to the list entry as well
                                            // as to the principal, which fills the list-entry
                                            // cache checked above for later calls.
                                            listInfoSuministro.Add(item);
                                            supplyInSuppliesList.SupplyGeneralDataFaro.Add(listInfoSuministro[0]);
                                            supplyPrincipal.SupplyGeneralDataFaro.Add(listInfoSuministro[0]);
                                        }
                                    });
                                return getDataSupplyGeneralDataResponse;
                            }

                            // Service failure: the facade's status code is kept and Success is
                            // forced to false.
                            getDataSupplyGeneralDataResponse.StatusCode = getDataSupplyGeneralDataResponse.StatusCode;
                            getDataSupplyGeneralDataResponse.Success = false;
                            return getDataSupplyGeneralDataResponse;
                        }

                        // The list entry already has general data, so only its first record is
                        // linked to the principal. The response returned is still the default one
                        // created at the top.
                        DataManager.RealmInstance.Write(() =>
                        {
                            supplyPrincipal.SupplyGeneralDataFaro.Add(
                                supplyInSuppliesList.SupplyGeneralDataFaro[0]);
                        });
                        return getDataSupplyGeneralDataResponse;
                    }

                    // The principal already holds general data, so OK is reported without touching
                    // the service.
                    getDataSupplyGeneralDataResponse.StatusCode = ResponseStatusCode.OK;
                    getDataSupplyGeneralDataResponse.Success = true;
                    return getDataSupplyGeneralDataResponse;
                }

                getDataSupplyGeneralDataResponse.StatusCode = -999;
                getDataSupplyGeneralDataResponse.Success = false;
            }
            catch (Exception ex)
            {
                Exception(ex);
            }

            return getDataSupplyGeneralDataResponse;
        }

        /// <summary>
        /// Funcion para carga de los datos asociados al Servicio SuministroDeudaActual
        /// </summary>
        public async Task<ServiceResponse> ChargeDataSupplyDebts(string numberSupply)
        {
            // This loader has no try/catch, so exceptions from the store or from the service call
            // reach the caller's await.
            var response = new ServiceResponse();

            var supplyPrincipal = DataManager.RealmInstance
                .All<SupplyPrincipal>()
                .FirstOrDefault();

            // Null when numberSupply is not in the stored list; the code below reads it without a
            // null check.
            var supplyInSuppliesList = DataManager.RealmInstance.All<ListaSuministro>()
                .ToList().Find(item => item.CodigoSuministro == numberSupply);

            // Without a principal there is nowhere to store debts, so -999 is returned at once.
            if (supplyPrincipal == null)
            {
                response.StatusCode = -999;
                response.Success = false;
                return response;
            }

            // Cache order: the principal's debts first, then the list entry's debts, then the
            // service.
            if (supplyPrincipal.debtsResponse != null)
            {
                response.Success = true;
                response.StatusCode = ResponseStatusCode.OK;
                return response;
            }

            // The principal is pointed at the list entry's existing debts object inside a write,
            // because Realm only allows changes to stored objects within a transaction.
            if (supplyInSuppliesList.debtsResponse != null)
            {
                DataManager.RealmInstance.Write(() =>
                {
                    supplyPrincipal.debtsResponse = supplyInSuppliesList.debtsResponse;
                });
                response.Success = true;
                response.StatusCode = ResponseStatusCode.OK;
                return response;
            }


            // Only reached when neither record holds debts. The supply code and the two literal
            // arguments are passed to GetDebts unchanged.
            response = await PaymentMethodBusinessFacade.Instance.GetDebts(numberSupply, "3", "206");

            if (response.Success)
            {
                // On success the body's Return block carries the return code, its description and
                // the Deuda entries used below.
                var supplyDebtServiceResponse = (GetDebtsResponse)response.ResponseBody;

                // The DebtsResponse is built inside the transaction, and the same object is
                // assigned to both the list entry and the principal, so both caches are filled by
                // one write.
                DataManager.RealmInstance.Write(() =>
                {
                    var responseDebt = new DebtsResponse();
                    responseDebt.code = supplyDebtServiceResponse.Return.codigo_retorno;
                    responseDebt.descripion = supplyDebtServiceResponse.Return.descripcion_retorno;
                    // Each Deuda entry is appended to debtsList in the order the service returned
                    // them; codigo_retorno and descripcion_retorno become code and descripion.
                    foreach (var item in supplyDebtServiceResponse.Return.Deuda)
                    {
                        responseDebt.debtsList.Add(item);
                    }

                    supplyInSuppliesList.debtsResponse = responseDebt;
                    supplyPrincipal.debtsResponse = responseDebt;
                });
            }
            else
            {
                // Service failure: the response from GetDebts is returned with its status code
                // kept and Success false.
                response.StatusCode = response.StatusCode;
                response.Success = false;
            }

            return response;
        }

        /// <summary>
        /// Funcion para carga de los datos asociados al Servicio SuministroConsumos
        /// </summary>
        public async Task<ServiceResponse> GetHistoricalConsumption(string supplyNumber, string rate = "MRSEN1")
        {
            // If an exception is thrown, this holds the last response assigned, either the default
            // or the service result, and that is what gets returned.
            ServiceResponse getHistoricalConsumptionResponse = new ServiceResponse();

            try
            {
                var supplyInSuppliesList = DataManager.RealmInstance.All<ListaSuministro>()
                    .ToList().Find(item => item.CodigoSuministro == supplyNumber);

                var supplyPrincipal =
                    DataManager.RealmInstance.All<SupplyPrincipal>()
                        .FirstOrDefault();
                // Three consecutive years are tracked: currentYear, oneYear (currentYear minus 1)
                // and twoYears (currentYear minus 2). Their four-digit strings are later matched
                // as substrings of each record's formatted date.
                var currentYear = DateTime.Now.Year;
                // The query window ends one day after today and starts one year before today, both
                // formatted yyyy-MM-dd.
                string dateActual = (DateTime.Now.AddDays(1)).ToString("yyyy-MM-dd");
                var oneYear = DateTime.Now.AddYears(-1).Year;
                var dateOneYear = DateTime.Now.AddYears(-1)
                    .ToString("yyyy-MM-dd");
                var twoYears = DateTime.Now.AddYears(-2).Year;
                var dateTwoYear = (new DateTime(twoYears, 1, 1)).ToString("yyyy-MM-dd");

                if (supplyPrincipal != null)
                {
                    // A stored history is reused only when its Rate, upper-cased, equals rate as
                    // passed. With the default "MRSEN1", a history stored as "mrsen1" matches
                    // because it is upper-cased first, while a history for any other rate forces a
                    // reload.
                    if (supplyPrincipal.ListHistoricalConsumptionsFaro == null ||
                        supplyPrincipal.ListHistoricalConsumptionsFaro.Rate.ToUpper() != rate)
                    {
                        // The principal's consumptions and history are cleared before anything
                        // else is tried, so if the reload then fails the principal is left empty
                        // rather than showing another rate's data.
                        DataManager.RealmInstance.Write(() =>
                        {
                            supplyPrincipal.ListConsumptionFaro.Clear();
                            supplyPrincipal.ListHistoricalConsumptionsFaro = null;
                        });

                        // Looks for a list-entry history whose Rate contains the requested rate
                        // and whose RateType contains PUNTA, both compared upper-cased. Because
                        // Contains is used, a stored rate only needs to include the requested one.
                        HistoricalConsumptionsFaro historicalInList = supplyInSuppliesList
                            .HistoricalConsumptionsFaro.ToList().Find(x =>
                                x.Rate.ToUpper().Contains(rate.ToUpper())
                                && x.RateType.ToUpper().Contains("PUNTA"));


                        // With no histories on the list entry, or none for this rate and PUNTA,
                        // the service is called. Otherwise the matching cached history is used in
                        // the branch further down.
                        if (supplyInSuppliesList
                            .HistoricalConsumptionsFaro.ToList().Count == 0 || historicalInList == null)
                        {
                            // Requests one year of consumption, from dateOneYear up to dateActual.
                            getHistoricalConsumptionResponse = await ConsumptionBusinessFacade.Instance
                                .GetHistoricalConsumption(supplyNumber,
                                    dateOneYear, dateActual, "CO10");

                            
                            if (getHistoricalConsumptionResponse.Success)
                            {
                                // TipoMedidor "1" selects the smart-meter path, where each
                                // consumption row has to be matched with an invoice amount.
                                var isSmartMeter = supplyPrincipal.TipoMedidor == "1";

                                if (isSmartMeter)
                                {
                                    // Awaited before the write below, because that write reads the
                                    // principal's ListHistoricalInvoicesFaro.
                                    // GetHistoricalInvoices fills that collection when it is empty
                                    // and leaves existing groups in place.
                                    var getInvoicesResponse = await GetHistoricalInvoices(supplyPrincipal.CodigoSuministro);
                                }
                                
                                var getHistoricalConsumptionsServiceResponse =
                                    (GetHistoricalConsumptionsResponseFaro)getHistoricalConsumptionResponse
                                        .ResponseBody;

                                // A successful call with a null or empty consumption list becomes
                                // status 204 with Success false. Otherwise the rows are walked
                                // newest first, sorted by Dia after formatting, so each year
                                // bucket and ListConsumptionFaro end up newest first.
                                if (getHistoricalConsumptionsServiceResponse.Body.ListaConsumos != null && getHistoricalConsumptionsServiceResponse.Body.ListaConsumos.Count != 0)
                                    DataManager.RealmInstance.Write(() =>
                                    {
                                        var list = new List<ListaConsumoFaro>();
                                        var listOneYear = new List<ListaConsumoFaro>();
                                        var listTwoYear = new List<ListaConsumoFaro>();
                                        
                                        // historicalConsumptionsFaro is filled with the same
                                        // by-year groups as the principal's new history object,
                                        // and its Rate and RateType are set up front.
                                        var historicalConsumptionsFaro = new HistoricalConsumptionsFaro();
                                        historicalConsumptionsFaro.Rate = rate.ToUpper();
                                        historicalConsumptionsFaro.RateType = "PUNTA";

                                        // Replaces the principal's history with an empty object
                                        // that the loop below fills. Its Rate and RateType are set
                                        // only at the end of the transaction.
                                        supplyPrincipal.ListHistoricalConsumptionsFaro = new HistoricalConsumptionsFaro();
                                        
                                        supplyPrincipal.ListConsumptionFaro.Clear();

                                        foreach (ListaConsumoFaro item in getHistoricalConsumptionsServiceResponse
                                            .Body
                                            .ListaConsumos
                                            .OrderByDescending(x =>
                                                ValidationUtility.FormatStringToDate(
                                                    ValidationUtility
                                                        .FormatDateStringToGeneralFormatString(x.Dia))))
                                        {
                                            // Dia is rewritten to the general format before the
                                            // year tests, because those tests are substring checks
                                            // on this string.
                                            item.Dia = ValidationUtility.FormatDateStringToGeneralFormatString(item.Dia);
                                            if (isSmartMeter)
                                            {
                                                // Smart meters: a row is kept only when some invoice
                                                // in the principal's yearly invoice groups has the
                                                // same NumeroFactura and a non-empty TotalDocumento.
                                                // That amount is copied into ValorFactura, and rows
                                                // without such an invoice are left out of both the
                                                // year bucket and ListConsumptionFaro.
                                                if (item.Dia.Contains(currentYear.ToString()))
                                                {
                                                    var getInvoiceValue = supplyPrincipal.ListHistoricalInvoicesFaro.SelectMany(h => h.ListInvoices).Where(x => x.NumeroFactura == item.Factura).FirstOrDefault()?.TotalDocumento;
                                                        
                                                    if (!string.IsNullOrEmpty(getInvoiceValue))
                                                    {
                                                        
                                                       
                                                        item.ValorFactura = getInvoiceValue;

                                                        list.Add(item);
                                                        supplyPrincipal.ListConsumptionFaro.Add(item);
                                                    }

                                                }

                                                // The year tests are separate ifs, not else-ifs, and
                                                // each one repeats the same invoice lookup across
                                                // all invoice groups for the row's Factura.
                                                if (item.Dia.Contains(oneYear.ToString()))
                                                {
                                                    var getInvoiceValue = supplyPrincipal.ListHistoricalInvoicesFaro.SelectMany(h => h.ListInvoices).Where(x => x.NumeroFactura == item.Factura).FirstOrDefault()?.TotalDocumento;

                                                    if (!string.IsNullOrEmpty(getInvoiceValue))
                                                    {
                                                        item.ValorFactura = getInvoiceValue;
                                                        
                                                        listOneYear.Add(item);
                                                        supplyPrincipal.ListConsumptionFaro.Add(item);
                                                    }
                                                }

                                                // Same rule for the year two back; rows outside the
                                                // three tracked years are never added on the
                                                // smart-meter path.
                                                if (item.Dia.Contains(twoYears.ToString()))
                                                {

                                                    var getInvoiceValue = supplyPrincipal.ListHistoricalInvoicesFaro.SelectMany(h => h.ListInvoices).Where(x => x.NumeroFactura == item.Factura).FirstOrDefault()?.TotalDocumento;


                                                    if (!string.IsNullOrEmpty(getInvoiceValue))
                                                    {
                                                        item.ValorFactura = getInvoiceValue;
                                                        
                                                        listTwoYear.Add(item);
                                                        supplyPrincipal.ListConsumptionFaro.Add(item);
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                // Other meters: no invoice value is attached. A row
                                                // goes into each year bucket whose year string
                                                // appears in Dia.
                                                if (item.Dia.Contains(currentYear.ToString()))
                                                {
                                                    list.Add(item);
                                                }

                                                if (item.Dia.Contains(oneYear.ToString()))
                                                {
                                                    listOneYear.Add(item);
                                                }

                                                if (item.Dia.Contains(twoYears.ToString()))
                                                {
                                                    listTwoYear.Add(item);
                                                }

                                                // Every row on this path is added to
                                                // ListConsumptionFaro, whatever its year, unlike the
                                                // smart-meter path.
                                                supplyPrincipal.ListConsumptionFaro.Add(item);
                                            }
                                        }

                                        // currentYear minus twoYears works out to 2, since
                                        // twoYears is the year two years back, so the loop runs
                                        // for i equal to 0, 1 and 2. It builds three groups in the
                                        // order current year, previous year, the year before that.
                                        // A year with no rows still gets an empty group.
                                        for (int i = 0; i <= currentYear - twoYears; i++)
                                        {
                                            var historicalByYearFaro = new HistoricalConsumptionsByYearFaro();
                                            switch (i)
                                            {
                                                case 0:
                                                    historicalByYearFaro.Year = currentYear.ToString();
                                                    foreach (var item in list)
                                                    {
                                                        historicalByYearFaro.ListConsumption.Add(item);
                                                    }

                                                    break;

                                                case 1:
                                                    historicalByYearFaro.Year = oneYear.ToString();
                                                    foreach (var item in listOneYear)
                                                    {
                                                        historicalByYearFaro.ListConsumption.Add(item);
                                                    }

                                                    break;

                                                case 2:
                                                    historicalByYearFaro.Year = twoYears.ToString();
                                                    foreach (var item in listTwoYear)
                                                    {
                                                        historicalByYearFaro.ListConsumption.Add(item);
                                                    }

                                                    break;
                                            }

                                            // The same group object is added to the local history
                                            // and to the principal's history.
                                            historicalConsumptionsFaro.HistoricalByYear.Add(historicalByYearFaro);
                                            supplyPrincipal.ListHistoricalConsumptionsFaro.HistoricalByYear.Add(historicalByYearFaro);
                                        }

                                        // The principal's history is tagged with the upper-cased
                                        // rate and PUNTA, which the reuse check near the top
                                        // compares on the next call.
                                        supplyPrincipal.ListHistoricalConsumptionsFaro.Rate = rate.ToUpper();
                                        supplyPrincipal.ListHistoricalConsumptionsFaro.RateType = "PUNTA";

                                    });
                                else
                                {
                                    // The service succeeded but returned no consumption rows,
                                    // which is reported as 204 with Success false; nothing is
                                    // written.
                                    getHistoricalConsumptionResponse.StatusCode = 204;
                                    getHistoricalConsumptionResponse.Success = false;
                                }

                                return getHistoricalConsumptionResponse;
                            }

                            // Service failure: its status code is kept and Success is forced to
                            // false. The principal stays cleared from the step above.
                            getHistoricalConsumptionResponse.StatusCode = getHistoricalConsumptionResponse.StatusCode;
                            getHistoricalConsumptionResponse.Success = false;
                            return getHistoricalConsumptionResponse;
                        }

                        // Cache path. The search above already found a matching list-entry
                        // history, so the repeated Find here returns that same entry. The
                        // principal is pointed at it, and its rows are flattened into
                        // ListConsumptionFaro, with years in descending order and rows within a
                        // year by FechaFin, newest first.
                        DataManager.RealmInstance.Write(() =>
                        {
                            supplyPrincipal.ListConsumptionFaro.Clear();
                            supplyPrincipal.ListHistoricalConsumptionsFaro = supplyInSuppliesList
                                .HistoricalConsumptionsFaro.ToList().Find(x =>
                                    x.Rate.ToUpper().Contains(rate.ToUpper())
                                    && x.RateType.ToUpper().Contains("PUNTA"));

                            foreach (var item in supplyInSuppliesList
                                .HistoricalConsumptionsFaro.ToList().Find(x =>
                                    x.Rate.ToUpper().Contains(rate.ToUpper())
                                    && x.RateType.ToUpper().Contains("PUNTA")).HistoricalByYear
                                .OrderByDescending(x => x.Year))
                            {
                                foreach (var consumption in item.ListConsumption.OrderByDescending(x =>
                                    ValidationUtility.FormatStringToDate(x.FechaFin)))
                                {
                                    supplyPrincipal.ListConsumptionFaro.Add(consumption);
                                }
                            }
                        });

                        // Served from the list-entry cache without a service call.
                        getHistoricalConsumptionResponse.StatusCode = ResponseStatusCode.OK;
                        getHistoricalConsumptionResponse.Success = true;
                        return getHistoricalConsumptionResponse;
                    }

                    // The principal already holds a history for this rate, so nothing is loaded.
                    getHistoricalConsumptionResponse.StatusCode = ResponseStatusCode.OK;
                    getHistoricalConsumptionResponse.Success = true;
                    return getHistoricalConsumptionResponse;
                }

                // No principal is stored, so no consumption can be attached and -999 is reported.
                getHistoricalConsumptionResponse.StatusCode = -999;
                getHistoricalConsumptionResponse.Success = false;
            }
            catch (Exception ex)
            {
                Exception(ex);
            }

            return getHistoricalConsumptionResponse;
        }

        /// <summary>
        /// Funcion para carga de los datos asociados al Servicio SuministroPagosHistorico
        /// </summary>
        public async Task<ServiceResponse> GetHistoricalPayments(string supplyNumber)
        {
            // If an exception is thrown, the last response assigned here is what the final return
            // hands back.
            ServiceResponse getHistoricalPaymentResponse = new ServiceResponse();

            try
            {
                var supplyInSuppliesList = DataManager.RealmInstance.All<ListaSuministro>()
                    .ToList().Find(item => item.CodigoSuministro == supplyNumber);

                var supplyPrincipal =
                    DataManager.RealmInstance.All<SupplyPrincipal>()
                        .FirstOrDefault();
                GetHistoricalPaymentsResponse getHistoricalPaymentServiceResponse =
                    new GetHistoricalPaymentsResponse();
                var currentYear = DateTime.Now.Year;
                // Payment dates use dd/MM/yyyy with the invariant culture. dateActual is tomorrow,
                // and it is parsed back only to subtract a year, so the window runs from one year
                // before tomorrow up to tomorrow.
                var dateActual = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                var dateOneYear = DateTime.ParseExact(dateActual, "dd/MM/yyyy", CultureInfo.InvariantCulture)
                    .AddYears(-1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                var oneYear = DateTime.Now.AddYears(-1).Year;
                var twoYears = DateTime.Now.AddYears(-2).Year;
                var dateTwoYear = (new DateTime(twoYears, 1, 1)).ToString("dd/MM/yyyy");

                if (supplyPrincipal != null)
                {
                    // The principal cache is only tested for emptiness: any stored payment groups
                    // are reused with no check on dates or rate.
                    if (supplyPrincipal.ListHistoricalPayments.ToList().Count == 0)
                    {
                        // This reads the list entry without a null check; a supply code missing
                        // from the stored list throws here and ends in the catch.
                        if (supplyInSuppliesList.ListHistoricalPayment.ToList().Count == 0)
                        {
                            // Both caches are empty, so one year of payments is requested for the
                            // computed window.
                            getHistoricalPaymentResponse =
                                await PaymentBusinessFacade.Instance.HistoricalPayments(supplyNumber, dateOneYear,
                                    dateActual);
                            if (getHistoricalPaymentResponse.Success)
                            {
                                getHistoricalPaymentServiceResponse =
                                    (GetHistoricalPaymentsResponse)getHistoricalPaymentResponse.ResponseBody;
                                // A successful call with a null or empty payment list becomes
                                // status 204 with Success false, and nothing is written.
                                if (getHistoricalPaymentServiceResponse.Body.ListaPagos != null && getHistoricalPaymentServiceResponse.Body.ListaPagos.Count != 0)
                                    DataManager.RealmInstance.Write(() =>
                                    {
                                        var listCurrentYear = new List<GetHistoricalPaymentsListaPagos>();
                                        var listOneYear = new List<GetHistoricalPaymentsListaPagos>();
                                        var listTwoYear = new List<GetHistoricalPaymentsListaPagos>();
                                        // Payments are walked newest first, sorted by FechaPago
                                        // after formatting. Each one is appended to the
                                        // principal's flat ListPayments whatever its year, and to
                                        // each year bucket whose year string appears in the
                                        // formatted date.
                                        foreach (var item in getHistoricalPaymentServiceResponse.Body
                                            .ListaPagos.OrderByDescending(x =>
                                                ValidationUtility.FormatStringToDate(
                                                    ValidationUtility
                                                        .FormatDateStringToGeneralFormatString(x.FechaPago))))
                                        {
                                            item.FechaPago =
                                                ValidationUtility.FormatDateStringToGeneralFormatString(
                                                    item.FechaPago);
                                            if (item.FechaPago.Contains(currentYear.ToString()))
                                                listCurrentYear.Add(item);
                                            if (item.FechaPago.Contains(oneYear.ToString()))
                                                listOneYear.Add(item);
                                            if (item.FechaPago.Contains(twoYears.ToString()))
                                                listTwoYear.Add(item);
                                            supplyPrincipal.ListPayments.Add(item);
                                        }

                                        // Three groups are built, for the current year, the
                                        // previous year and the year before, and empty years still
                                        // get a group.
                                        for (int i = 0; i <= currentYear - twoYears; i++)
                                        {
                                            HistoricalPayments historicalPayment = new HistoricalPayments();
                                            switch (i)
                                            {
                                                case 0:
                                                    historicalPayment.Year = currentYear.ToString();
                                                    foreach (var item in listCurrentYear)
                                                        historicalPayment.ListPayments.Add(item);
                                                    break;

                                                case 1:
                                                    historicalPayment.Year = oneYear.ToString();
                                                    foreach (var item in listOneYear)
                                                        historicalPayment.ListPayments.Add(item);
                                                    break;
                                                case 2:
                                                    historicalPayment.Year = twoYears.ToString();
                                                    foreach (var item in listTwoYear)
                                                        historicalPayment.ListPayments.Add(item);
                                                    break;
                                            }

                                            // Each group is linked to both the list entry and the
                                            // principal, which fills the list-entry cache checked
                                            // above for later calls.
                                            supplyInSuppliesList.ListHistoricalPayment.Add(historicalPayment);
                                            supplyPrincipal.ListHistoricalPayments.Add(historicalPayment);
                                        }
                                    });
                                else
                                {
                                    // No payments in a successful reply: 204 with Success false.
                                    getHistoricalPaymentResponse.StatusCode = 204;
                                    getHistoricalPaymentResponse.Success = false;
                                }

                                return getHistoricalPaymentResponse;
                            }

                            // Service failure: its status code is kept and Success is forced to
                            // false.
                            getHistoricalPaymentResponse.StatusCode = getHistoricalPaymentResponse.StatusCode;
                            getHistoricalPaymentResponse.Success = false;
                            return getHistoricalPaymentResponse;
                        }

                        // Cache path. Both principal collections are cleared first, then rebuilt
                        // from the list entry's groups, with years in descending order and
                        // payments within a group by FechaPago, newest first. The response
                        // returned is the one created at the top, not a service result.
                        DataManager.RealmInstance.Write(() =>
                        {
                            supplyPrincipal.ListPayments.Clear();
                            supplyPrincipal.ListHistoricalPayments.Clear();
                            foreach (var item in supplyInSuppliesList.ListHistoricalPayment
                                .OrderByDescending(x => x.Year))
                            {
                                foreach (var payment in item.ListPayments.OrderByDescending(x =>
                                    ValidationUtility.FormatStringToDate(x.FechaPago)))
                                    supplyPrincipal.ListPayments.Add(payment);
                                supplyPrincipal.ListHistoricalPayments.Add(item);
                            }
                        });

                        return getHistoricalPaymentResponse;
                    }

                    // The principal already has payment groups, so OK is reported without any
                    // call.
                    getHistoricalPaymentResponse.StatusCode = ResponseStatusCode.OK;
                    getHistoricalPaymentResponse.Success = true;
                    return getHistoricalPaymentResponse;
                }

                // No principal: -999. Because this branch returns, the final return after the
                // catch is reached only when an exception was thrown.
                getHistoricalPaymentResponse.StatusCode = -999;
                getHistoricalPaymentResponse.Success = false;
                return getHistoricalPaymentResponse;
            }
            catch (Exception ex)
            {
                Exception(ex);
            }

            return getHistoricalPaymentResponse;
        }
        
        /// <summary>
        /// Funcion para cargar los datos asociados al Servicio SuministroFacturasHistoricoFAROCO
        /// </summary>
        public async Task<ServiceResponse> GetHistoricalInvoices(string supplyNumber)
        {
            // If an exception is thrown, the last response assigned here is what the method
            // returns.
            ServiceResponse getHistoricalInvoicesResponse = new ServiceResponse();
            try
            {
                var supplyInSuppliesList = DataManager.RealmInstance.All<ListaSuministro>()
                    .ToList().Find(item => item.CodigoSuministro == supplyNumber);
                var supplyPrincipal =
                    DataManager.RealmInstance.All<SupplyPrincipal>()
                        .FirstOrDefault();
                var getHistoricalInvoicesServiceResponse = new GetHistoricalInvoicesResponseFaro();
                var currentYear = DateTime.Now.Year;
                // Invoice timestamps use the pattern yyyy-MM-ddTHH:mm:ssZ. Unlike the other
                // loaders, the window runs from one year ago up to now, with no extra day.
                var dateActual = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ");
                var oneYear = DateTime.Now.AddYears(-1).Year;
                var dateOneYear = DateTime.Now.AddYears(-1).ToString("yyyy-MM-ddTHH:mm:ssZ");
                var twoYears = DateTime.Now.AddYears(-2).Year;
                var dateTwoYear = (new DateTime(twoYears, 1, 1)).ToString("yyyy-MM-ddTHH:mm:ssZ");

                if (supplyPrincipal != null)
                {
                    // Cache order matches the other loaders: groups on the principal, then groups
                    // on the list entry, then the service.
                    if (supplyPrincipal.ListHistoricalInvoicesFaro.ToList().Count == 0)
                    {
                        // This reads the list entry without a null check; an unknown supply code
                        // throws here and is handled by the catch.
                        if (supplyInSuppliesList.ListHistoricalInvoicesFaro.ToList().Count == 0)
                        {
                            // Fetches one year of invoices for the computed window.
                            getHistoricalInvoicesResponse =
                                await InvoiceBusinessFacade.Instance.GetHistoricalInvoices(supplyNumber,
                                    dateOneYear, dateActual, "CO10");

                            if (getHistoricalInvoicesResponse.Success)
                            {
                                getHistoricalInvoicesServiceResponse =
                                    (GetHistoricalInvoicesResponseFaro)getHistoricalInvoicesResponse.ResponseBody;

                                // A successful call with a null or empty invoice list becomes
                                // status 204 with Success false below.
                                if (getHistoricalInvoicesServiceResponse.Body.ListaFacturas != null &&
                                    getHistoricalInvoicesServiceResponse.Body.ListaFacturas.Count != 0)
                                {
                                    DataManager.RealmInstance.Write(() =>
                                    {
                                        var listCurrentYear =
                                            new List<GetHistoricalInvoicesListaFacturaFaro>();
                                        var currentOneYear = new List<GetHistoricalInvoicesListaFacturaFaro>();
                                        var listTwoYear = new List<GetHistoricalInvoicesListaFacturaFaro>();
                                        // Invoices are walked newest first, sorted by
                                        // FechaExpedicion after formatting. Unlike payments they
                                        // are not kept in a flat list; they live only inside the
                                        // year groups built below.
                                        foreach (var item in getHistoricalInvoicesServiceResponse.Body
                                            .ListaFacturas.OrderByDescending(x =>
                                                ValidationUtility.FormatStringToDate(
                                                    ValidationUtility
                                                        .FormatDateStringToGeneralFormatString(x
                                                            .FechaExpedicion))))
                                        {
                                            item.FechaExpedicion =
                                                ValidationUtility.FormatDateStringToGeneralFormatString(
                                                    item.FechaExpedicion);
                                            // Every period is removed from TotalDocumento, so
                                            // "12.500" is stored as "12500".
                                            // GetHistoricalConsumption copies this stripped string
                                            // into ValorFactura for smart meters.
                                            item.TotalDocumento = item.TotalDocumento.Replace(".", "");
                                            // Year buckets are chosen by substring match on the
                                            // formatted FechaExpedicion, with independent tests
                                            // for each of the three years.
                                            if (item.FechaExpedicion.Contains(currentYear.ToString()))
                                                listCurrentYear.Add(item);
                                            if (item.FechaExpedicion.Contains(oneYear.ToString()))
                                                currentOneYear.Add(item);
                                            if (item.FechaExpedicion.Contains(twoYears.ToString()))
                                                listTwoYear.Add(item);
                                        }

                                        // Three groups are built in the order current year,
                                        // previous year, the year before. Each one is added to the
                                        // principal and to the list entry, so both caches are
                                        // filled.
                                        for (int i = 0; i <= currentYear - twoYears; i++)
                                        {
                                            HistoricalInvoicesFaro historicalInvoices =
                                                new HistoricalInvoicesFaro();
                                            switch (i)
                                            {
                                                case 0:
                                                    historicalInvoices.Year = currentYear.ToString();
                                                    foreach (var item in listCurrentYear)
                                                        historicalInvoices.ListInvoices.Add(item);
                                                    break;

                                                case 1:
                                                    historicalInvoices.Year = oneYear.ToString();
                                                    foreach (var item in currentOneYear)
                                                        historicalInvoices.ListInvoices.Add(item);
                                                    break;
                                                case 2:
                                                    historicalInvoices.Year = twoYears.ToString();
                                                    foreach (var item in listTwoYear)
                                                        historicalInvoices.ListInvoices.Add(item);
                                                    break;
                                            }

                                            supplyPrincipal.ListHistoricalInvoicesFaro.Add(historicalInvoices);
                                            supplyInSuppliesList.ListHistoricalInvoicesFaro.Add(historicalInvoices);
                                        }
                                    });
                                }
                                else
                                {
                                    // The service succeeded with no invoices: 204 with Success
                                    // false, and nothing is stored.
                                    getHistoricalInvoicesResponse.StatusCode = 204;
                                    getHistoricalInvoicesResponse.Success = false;
                                }

                                return getHistoricalInvoicesResponse;
                            }

                            // Service failure: its status code is kept and Success is forced to
                            // false.
                            getHistoricalInvoicesResponse.StatusCode = getHistoricalInvoicesResponse.StatusCode;
                            getHistoricalInvoicesResponse.Success = false;
                            return getHistoricalInvoicesResponse;
                        }

                        // Cache path. The principal has no groups on this branch, so the list
                        // entry's groups are appended to it without clearing, newest year first.
                        DataManager.RealmInstance.Write(() =>
                        {
                            foreach (var item in supplyInSuppliesList.ListHistoricalInvoicesFaro.ToList()
                                .OrderByDescending(x => x.Year))
                            {
                                supplyPrincipal.ListHistoricalInvoicesFaro.Add(item);
                            }
                        });

                        return getHistoricalInvoicesResponse;
                    }

                    // The principal already holds invoice groups, so OK is reported without any
                    // call.
                    getHistoricalInvoicesResponse.StatusCode = ResponseStatusCode.OK;
                    getHistoricalInvoicesResponse.Success = true;
                    return getHistoricalInvoicesResponse;
                }

                // No principal: -999. The final return after the catch is reached only through an
                // exception.
                getHistoricalInvoicesResponse.StatusCode = -999;
                getHistoricalInvoicesResponse.Success = false;
                return getHistoricalInvoicesResponse;
            }
            catch (Exception ex)
            {
                Exception(ex);
            }

            return getHistoricalInvoicesResponse;
        }

        /// <summary>
        /// Loads digital-invoice subscription status at most once per store. The service is called
        /// only when a principal exists and no DigitalTicketStatus rows are stored yet. Unlike the
        /// other loaders, finding stored rows does not count as success.
        /// </summary>
        public async Task<ServiceResponse> GetListSupplyStatus()
        {
            var supplyPrincipal =
                DataManager.RealmInstance.All<SupplyPrincipal>()
                    .FirstOrDefault();
            var digitalTicket = DataManager.RealmInstance.All<DigitalTicketStatus>()
                .ToList();

            ServiceResponse response = new ServiceResponse();

            if (supplyPrincipal != null)
            {
                if (digitalTicket.Count == 0)
                {
                    // Queried by the principal's Username rather than by a supply code; the two
                    // literal arguments are passed through unchanged.
                    var serviceGetDigitalInvoiceStatus = await InvoiceBusinessFacade.Instance
                        .GetDigitalInvoiceStatus(supplyPrincipal.Username, "0", "8");
                    if (serviceGetDigitalInvoiceStatus.Success)
                    {
                        // Rows are stored only when the status code is OK as well as Success being
                        // true. Any successful response is returned as received, whether or not
                        // anything was stored.
                        if (serviceGetDigitalInvoiceStatus.StatusCode == ResponseStatusCode.OK)
                        {
                            var responseBody =
                                (Data.models.Response.Invoice.Retrieve.GetDigitalInvoicesStatusResponse) serviceGetDigitalInvoiceStatus
                                    .ResponseBody;
                            DataManager.RealmInstance.Write(() =>
                            {
                                // Clears only the in-memory list read at the top, which is empty
                                // on this path; rows in the store are not removed by this call.
                                digitalTicket.Clear();
                                foreach (var item in responseBody.Body.ListaFacturaDigital)
                                {
                                    // Each service entry is copied field by field into a new
                                    // DigitalTicketStatus, which is then added to Realm, so the
                                    // stored rows are new objects and not the response body's own
                                    // items.
                                    var digitalTicketStatus = new DigitalTicketStatus
                                    {
                                        Username = item.Username,
                                        CodigoEmpresa = item.CodigoEmpresa,
                                        Consentimiento = item.Consentimiento,
                                        Direccion = item.Direccion,
                                        EmailPrincipal = item.EmailPrincipal,
                                        EstadoSuscripcion = item.EstadoSuscripcion,
                                        NumeroSuministro = item.NumeroSuministro,
                                        Relacion = item.Relacion,
                                        SegundoEmail = item.SegundoEmail
                                    };
                                    DataManager.RealmInstance.Add(digitalTicketStatus);
                                }
                            });
                            // Awaited only after the write has finished, so the rows just stored
                            // are already in the store when asingSuscribeStatus runs.
                            await ValidationSupplyPrincipalBusinessFacade.Instance.asingSuscribeStatus();
                        }

                        response = serviceGetDigitalInvoiceStatus;
                    }
                    else
                    {
                        // Service failure: a fresh response carries the service's status code with
                        // Success false.
                        response.Success = false;
                        response.StatusCode = serviceGetDigitalInvoiceStatus.StatusCode;
                    }
                }
                else
                {
                    // Rows are already stored, so no call is made, and the response reports -999,
                    // the same code as the no-principal case below.
                    response.Success = false;
                    response.StatusCode = -999;
                }
            }
            else
            {
                response.Success = false;
                response.StatusCode = -999;
            }

            return response;
        }

        /// <summary>
        /// Funcion para registrar exeptions
        /// </summary>
        /// <param name="ex"></param>
        private ServiceResponse Exception(Exception ex)
        {
            // Only the exception message goes to the console; the exception type and stack trace
            // are not kept.
            Console.WriteLine(ex.Message);
            // Each call builds a new failure response with status -999 and Success false.
            return new ServiceResponse() {StatusCode = -999, Success = false};
        }
    }
}
