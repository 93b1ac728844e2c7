/*
 * Requests the card details linked to a document and a supply number from SupplyServiceDelegate.
 * The constructor sets SSL values on that shared delegate in the same platform-dependent way as
 * the other facades. The request then goes out with a two-argument header and no
 * ValidateCountryParams check.
 */
using Bussiness.Base;
using Bussiness.Properties;
using Common.functions;
using Common.functions.Security;
using Data.models.Request.CreditCard;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
    public class CreditCardBusinessFacade : BusinessBase<CreditCardBusinessFacade>
    {
        /// <summary>
        /// Uses the SecurityHelper keys on iOS and null elsewhere, applied to the shared
        /// SupplyServiceDelegate instance.
        /// </summary>
        public CreditCardBusinessFacade()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                SupplyServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                SupplyServiceDelegate.Instance.SetSSLValues(null);
            }
        }

        /// <summary>
        /// Normalises the supply number and then sends the request directly, returning whatever
        /// GetCreditCard yields; there is no early-failure path here.
        /// </summary>
        public async Task<ServiceResponse> GetDetailCrediCard(string documentNumber, string documentType, string supplyNumber)
        {
            supplyNumber = ValidationUtility.SupplyCOLCast(supplyNumber);
            var response = new ServiceResponse();
            var request = new DetailCreditCardRequest();
            // Calls the PrepareHeader overload that takes an operation name and a number, with no
            // system code.
            var header = PrepareHeader("getInfoCardsBySupply", 1);
            var body = PrepareBodyCreditCard(documentNumber, documentType, supplyNumber);
            request.Body = body;
            request.Header = header;
            var result = await SupplyServiceDelegate.Instance.GetCreditCard(request);
            return result;
        }

        private DetailCreditCardBody PrepareBodyCreditCard(string documentNumber, string documentType, string supplyNumber)
        {
            var body = new DetailCreditCardBody
            {
                NumeroDocumento = documentNumber,
                TipoDocumento = documentType,
                NumeroSuministro = supplyNumber
            };
            return body;
        }
    }
}
