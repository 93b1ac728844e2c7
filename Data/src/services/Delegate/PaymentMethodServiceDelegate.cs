/*
 * Both operations follow one path. With a network, the delegate's environment is looked up through
 * ServicesConstants, a token is fetched, the request is posted as JSON, and the reply's own return
 * code decides between a typed response and an error with StatusCode -100. A 401 empties this
 * delegate's cached token, sets retryingAfterUnauthorized and calls the same method once more; a
 * second 401 in that call goes to PrepareHttpError. Other HTTP failures, no network and any thrown
 * exception become a ServiceResponse through the ServiceBase and MasterBase helpers, so the
 * methods return rather than throw.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Payment_method.Retrieve;
using Data.models.Response.Payment_method.Retrieve;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    /// <summary>
    /// Debts and payment methods of the collector (payment without login). Unlike the other ESB
    /// delegates, requests and replies carry no {Header, Body} envelope: the request is sent as
    /// PaymentMethodBusinessFacade builds it, and the result code sits in the reply's own return
    /// fields, so each operation has its own path.
    /// </summary>
    public sealed class PaymentMethodServiceDelegate : ServiceBase<PaymentMethodServiceDelegate>
    {
        private PaymentMethodServiceDelegate()
        {
        }

        /// <summary>
        /// Looks up the debts of a supply. Return.codigo_retorno "0" is success; "5" (no debts),
        /// "17" and "108" (payment in progress) are successes too, with the code as StatusCode,
        /// because the payment screen tells those outcomes apart by it.
        /// </summary>
        public async Task<ServiceResponse> GetDebts(GetDebtsRequest request)
        {
            // Starts as the default struct. If CallToken yields a null or empty token, no branch
            // fills it, so the caller gets Success false, StatusCode 0, and a null Message and
            // body.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // TYPE_SERVICE maps this type to 15, and SERVICE_URL[15] is
                    // Esb("paymentmethod"), so the retrieve path below is
                    // "/paymentmethod/retrieve".
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestDebtsRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        // The body is read before the status check so that the OK branch can parse
                        // it; on other statuses it is read but not used here.
                        string jsonResponse = await requestDebtsRetrieve.Content.ReadAsStringAsync();
                        if (requestDebtsRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            // A reply without Return or codigo_retorno makes this indexer chain
                            // throw, and non-JSON text makes Parse throw; both end in the catch
                            // below.
                            string codigoRetorno = jsonResponseParsed["Return"]["codigo_retorno"].ToString();
                            if (codigoRetorno == "0" || codigoRetorno == "5" || codigoRetorno == "17" || codigoRetorno == "108")
                            {
                                GetDebtsResponse debtsResponse = JsonConvert.DeserializeObject<GetDebtsResponse>(jsonResponse);
                                serviceResponse.Message = requestDebtsRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = debtsResponse;
                                // The code is one of the four numeric strings checked above, so
                                // the conversion cannot fail: "108" gives StatusCode 108 and "0"
                                // gives 0.
                                serviceResponse.StatusCode = Convert.ToInt32(codigoRetorno);
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other return code is a business error: the service code goes
                                // into Message and its description, or null when the field is
                                // absent, into ResponseBody, with -100 as StatusCode.
                                serviceResponse.Message = codigoRetorno;
                                serviceResponse.ResponseBody = jsonResponseParsed["Return"]["descripcion_retorno"]?.ToString();
                                serviceResponse.StatusCode = -100;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (requestDebtsRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Empties this delegate's entry in the shared token cache before
                            // calling itself again. The flag is set before the recursive call;
                            // without it, a server that keeps answering 401 would make the method
                            // recurse without end.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetDebts(request);
                        }
                        else
                        {
                            // Any other status, or a second 401 during the retry, is mapped by the
                            // ServiceBase helper.
                            PrepareHttpError(ref serviceResponse, requestDebtsRetrieve);
                        }
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Parse failures, absent fields and network exceptions end here, so the method
                // returns a response instead of throwing.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Posts the payment cart and gets back the payment methods (buttons with their URLs) for
        /// it. Cod_retorno "0" is success. The facade always passes null as the second argument
        /// and nothing shows what it carried, so it is not used.
        /// </summary>
        public async Task<ServiceResponse> GetPaymentMethods(GetPaymentMethodsResquest request, object options)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // CREATE_PATH of entry 15 is "/paymentmethod/create"; this call posts the
                        // cart rather than reading.
                        HttpResponseMessage requestPaymentMethods = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        string jsonResponse = await requestPaymentMethods.Content.ReadAsStringAsync();
                        if (requestPaymentMethods.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            // Unlike GetDebts, the code is a top-level Cod_retorno field and only
                            // "0" counts as success; a reply without it throws into the catch.
                            string codRetorno = jsonResponseParsed["Cod_retorno"].ToString();
                            if (codRetorno == "0")
                            {
                                GetPaymentMethodsResponse paymentMethodsResponse = JsonConvert.DeserializeObject<GetPaymentMethodsResponse>(jsonResponse);
                                serviceResponse.Message = requestPaymentMethods.StatusCode.ToString();
                                serviceResponse.ResponseBody = paymentMethodsResponse;
                                // Success reports ResponseStatusCode.OK (0) here, not the
                                // service's own code.
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse.Message = codRetorno;
                                serviceResponse.ResponseBody = jsonResponseParsed["Des_retorno"]?.ToString();
                                serviceResponse.StatusCode = -100;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (requestPaymentMethods.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Same single retry as in GetDebts, passing options along unchanged.
                            serviceResponse = await GetPaymentMethods(request, options);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestPaymentMethods);
                        }
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
