/*
 * Posts an online billing request to the RETRIEVE_PATH of this delegate's environment, using a
 * token from CallToken, and turns the reply into a ServiceResponse. It follows the same flow as
 * the debt delegate: network check, environment lookup by delegate type, token, post, then a check
 * of Body.CodigoResultado. A single retry after a 401 is guarded by the shared
 * retryingAfterUnauthorized flag.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    /// <summary>
    /// Singleton delegate for billing documents, created only through ServiceBase.
    /// </summary>
    public sealed class DocumentServiceDelegate:ServiceBase<DocumentServiceDelegate>
    {
        private DocumentServiceDelegate()
        {
        }
        /// <summary>
        /// Only result code "0" succeeds, and the reply is always read as the COL Faro billing type
        /// whatever the origin.
        /// </summary>
        public async Task<ServiceResponse> BillingOnline(object request)
        {
            // Created before the try so that the catch can fill it by ref.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // A delegate type missing from TYPE_SERVICE or SERVICE_URL throws here and
                    // becomes an exception response.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string serviceToken;
                    string token = await CallToken(modelEnvironment);
                    serviceToken = token;
                    // An empty or null token skips the post and returns the default response
                    // unchanged.
                    if (!string.IsNullOrEmpty(serviceToken))
                    {
                        PrepareClient(serviceToken);
                        // Default settings, so null properties are written as JSON null in the
                        // posted body.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent stringContet = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage  requestBillingRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContet);
                        string jResponse; string jsonResponse = await requestBillingRetrieve.Content.ReadAsStringAsync(); jResponse = jsonResponse;
                        // Only an exact 200 is parsed; other statuses go to PrepareHttpError or to
                        // the 401 retry.
                        if (requestBillingRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // This fails when the serialized request has no Header, even though
                            // the origin code read here is not used afterwards.
                            JObject jsonParsed = JObject.Parse(jsonObjRequest); string requestOriginSystemCode = Convert.ToString(jsonParsed["Header"]["SistemaOrigen"]);
                            JObject jsonResponseParsed = JObject.Parse(jResponse); string debtResult = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            // The comparison is exact, so codes such as "000" or "100" are
                            // rejected and go to PrepareErrorResponse.
                            if (debtResult == "0")
                            {
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Document.Oh.Retrieve.BillingOnlineResponseCOL_Faro>(jResponse);
                                serviceResponse.Message = requestBillingRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = debtResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestBillingRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the token and recursing retries once; a second 401 gets the
                            // HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call redoes every step from the network check onward, and
                            // its response replaces this one entirely.
                            serviceResponse = await BillingOnline(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestBillingRetrieve);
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
                // Parse errors, a reply missing Body or CodigoResultado, and exceptions from the
                // post all end up in this exception response.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
