/*
 * Keeps the locally stored principal supply in step with the supply list and the current day.
 * ValidateDayOfCharge clears the stored supply list when the date in ManageLocalData is not today.
 * AssignSupplyPrincipal picks the preferred or first stored supply, asks the consumption service
 * whether its meter is smart, writes a SupplyPrincipal, and then records today's date in
 * ManageLocalData for later day checks. asingSuscribeStatus copies the subscription status of the
 * matching DigitalTicketStatus onto the stored SupplyPrincipal. All state goes through the shared
 * Realm instance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.ManageLocalData;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Session;
using Data.services.Result;
using Newtonsoft.Json;

namespace Bussiness.LoadData
{
    /// <summary>
    /// This class is to to manage validation for supply home screen 
    /// </summary>
    public class ValidationSupplyPrincipalBusinessFacade : BusinessBase<ValidationSupplyPrincipalBusinessFacade>
    {

        /// <summary>
        /// This method validates current day has consistency
        /// </summary>
        /// <returns>The current day.</returns>
        public async Task ValidateDayOfCharge()
        {
            var manageLocalData = DataManager.RealmInstance.All<ManageLocalData>().FirstOrDefault();

            // FormatDateToString is the same helper AssignSupplyPrincipal uses when updating an
            // existing ManageLocalData. A missing record or a different stored date triggers the
            // delete.
            string currentDate = ValidationUtility.FormatDateToString(System.DateTime.Now);

            //delete local data by day 
            if (manageLocalData == null || manageLocalData.DateChargeSupplies != currentDate)
            {
                ValidationUtility.DeleteListSupply();
            }
        }

        public async Task AssignSupplyPrincipal(string number)
        {
            try
            {
                // The number goes through SupplyCOLCast before being matched against
                // CodigoSuministro. A null or empty result selects the first stored supply
                // instead.
                String numberClient = ValidationUtility.SupplyCOLCast(number);

                var listItemSupply = new Data.models.Home.ListaSuministro();

                var manageLocalData = DataManager.RealmInstance.All<ManageLocalData>().FirstOrDefault();

                UserSession user = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

                // assign preferred supply
                if (numberClient != null && !string.IsNullOrEmpty(numberClient))
                {
                    listItemSupply = DataManager.RealmInstance.All<Data.models.Home.ListaSuministro>()
                     .FirstOrDefault(x => x.CodigoSuministro == numberClient);
                }
                else
                {
                    // assign first item if there is not preferred 
                    listItemSupply = DataManager.RealmInstance.All<Data.models.Home.ListaSuministro>()
                             .FirstOrDefault();

                }

                string isSmartMeter = "0";
                // If no stored supply matches, or none exists, listItemSupply is null and this
                // access throws. The catch below then logs it, and nothing is written.
                if (!string.IsNullOrEmpty(listItemSupply.CodigoSuministro))
                {
                    
                    // If the meter call fails or returns no meters, TipoMedidor stays "0".
                    ServiceResponse serviceResponseMeter = await ConsumptionBusinessFacade.Instance.GetMedidorInteligente(listItemSupply.CodigoSuministro);

                    if (serviceResponseMeter.Success)
                    {
                        GetMedidoInteligenteResponse medidoInteligenteResponse = (GetMedidoInteligenteResponse)serviceResponseMeter.ResponseBody;

                        if (medidoInteligenteResponse.Body.Meter != null && medidoInteligenteResponse.Body.Meter.Count > 0)
                        {
                            // Only the first meter is checked. IsSmart must parse as "true" or
                            // "false" in any casing, so "True" gives "1". Any other text throws
                            // into the catch before either write happens.
                            isSmartMeter = bool.Parse(medidoInteligenteResponse.Body.Meter[0].IsSmart) ? "1" : "0";
                        }
                    }
                        
                }
                      

                // Each text field falls back to an empty string when its source is null or empty.
                // The username comes from the first UserSession, which must exist or this write
                // throws.
                DataManager.RealmInstance.Write(() => 
                {
                    
                    Data.models.Home.SupplyPrincipal supplyPrincipal = new Data.models.Home.SupplyPrincipal();

                    supplyPrincipal.Alias = !string.IsNullOrEmpty(listItemSupply.Alias) ? listItemSupply.Alias : string.Empty;

                    supplyPrincipal.CodigoMunicipio = !string.IsNullOrEmpty(listItemSupply.CodigoMunicipio) ? listItemSupply.CodigoMunicipio : string.Empty; 

                    supplyPrincipal.CodigoSuministro = !string.IsNullOrEmpty(listItemSupply.CodigoSuministro) ? listItemSupply.CodigoSuministro : string.Empty;

                    supplyPrincipal.Direccion = !string.IsNullOrEmpty(listItemSupply.Direccion) ? listItemSupply.Direccion : string.Empty;

                    supplyPrincipal.EstadoUltimaFactura = !string.IsNullOrEmpty(listItemSupply.EstadoUltimaFactura) ? listItemSupply.EstadoUltimaFactura : string.Empty;

                    supplyPrincipal.NombreCuenta = !string.IsNullOrEmpty(listItemSupply.NombreCuenta) ? listItemSupply.NombreCuenta : string.Empty;

                    supplyPrincipal.NumeroMedidor = !string.IsNullOrEmpty(listItemSupply.NumeroMedidor) ? listItemSupply.NumeroMedidor : string.Empty;

                    supplyPrincipal.Username = !string.IsNullOrEmpty(user.Username) ? user.Username : string.Empty;

                    supplyPrincipal.Tarifa = !string.IsNullOrEmpty(listItemSupply.Tarifa) ? listItemSupply.Tarifa : string.Empty;

                    supplyPrincipal.TipoMedidor = isSmartMeter;

                    DataManager.RealmInstance.Add(supplyPrincipal);

                });

                // This is a separate transaction from the one above, so the SupplyPrincipal stays
                // written even if this one fails. A missing record is created with a "dd/MM/yyyy"
                // date and PassOnboarding true. An existing record gets the FormatDateToString
                // date and is added again with update set to true.
                DataManager.RealmInstance.Write(() => 
                {

                    if (manageLocalData == null)
                    {
                        manageLocalData = new ManageLocalData();

                        manageLocalData.DateChargeSupplies = System.DateTime.Now.ToString("dd/MM/yyyy");

                        manageLocalData.PassOnboarding = true;

                        DataManager.RealmInstance.Add(manageLocalData);
                    }
                    else
                    {
                        manageLocalData.DateChargeSupplies = ValidationUtility.FormatDateToString(System.DateTime.Now);

                        DataManager.RealmInstance.Add(manageLocalData, true);
                    }
                });


            }
            catch (Exception ex)
            {
                Exception(ex);
            }
        }


        public async Task asingSuscribeStatus(){

            var supplyPrincipal = DataManager.RealmInstance.All<Data.models.Home.SupplyPrincipal>().FirstOrDefault();

            var digitalTicketStatusList = DataManager.RealmInstance.All<Data.models.Home.DigitalTicketStatus>().ToList();

            // Nothing happens when there is no SupplyPrincipal or no stored DigitalTicketStatus.
            if (supplyPrincipal != null && digitalTicketStatusList.Count != 0) {

                foreach (var digitalTicketStatus in digitalTicketStatusList) {
                    if (supplyPrincipal.CodigoSuministro == digitalTicketStatus.NumeroSuministro){

                        // Each match gets its own write transaction, so if several entries share
                        // the supply number, the last one in the list sets the final status.
                        DataManager.RealmInstance.Write(() => {

                            supplyPrincipal.suscriptionStatus = digitalTicketStatus.EstadoSuscripcion;
                        });
                    }
                }

            }

        }
       
        /// <summary>
        /// Logs the exception message to the console and builds a failure response with StatusCode
        /// -999.
        /// </summary>
        private ServiceResponse Exception(Exception ex)
        {
            Console.WriteLine(ex.Message);
            return new ServiceResponse()
            {
                StatusCode = -999,
                Success = false,
            };
        }
    }
}
