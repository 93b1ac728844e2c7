/*
 * Builds case request bodies and sends each one through CaseServiceDelegate.Instance, returning
 * the ServiceResponse it gives back. The operations are retrieving, creating, emergency,
 * street-lighting, meter-reading and status-update requests. Most public methods first pass the
 * supply number through SupplyCOLCast. Every public method then calls ValidateCountryParams and
 * returns a failed response with ERROR_MINIMAL_PARAMS when it is true; otherwise it builds a
 * Header via PrepareHeader with an operation name and a body via a private Prepare method, then
 * makes the matching delegate call. The constructor sets SSL values on
 * ServiceBase<CaseServiceDelegate>.Instance before any request method runs. Several builders fix
 * CodigoEmpresa to "8" whatever the argument holds, and most bodies carry the evvanixID from
 * BusinessConstants.
 */
using Common.functions;
using Common.functions.Security;
using Data.models.Request;
using Data.models.Request.Case.Create;
using Data.models.Request.Case.Retrieve;
using Data.models.Request.Case.Update;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Common.functions.ValidationUtility;

namespace Bussiness.Facade
{
    /// <summary>
    /// Clase que define la fachada de negocio Case
    /// </summary>
    public class CaseBusinessFacade : Base.BusinessBase<CaseBusinessFacade>
    {
        /// <summary>
        /// Each construction pushes SSL pinning values to
        /// ServiceBase&lt;CaseServiceDelegate&gt;.Instance, so they are set before any request
        /// method on this facade can run. On iOS, detected through Xamarin.Essentials DeviceInfo,
        /// the domain key list read by SecurityHelper.ReadAllKeys is passed; on every other
        /// platform null is passed instead.
        /// </summary>
        public CaseBusinessFacade()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                List<DomainList> domainLists = SecurityHelper.ReadAllKeys();
                ServiceBase<CaseServiceDelegate>.Instance.SetSSLValues(domainLists);
            }
            else
            {
                ServiceBase<CaseServiceDelegate>.Instance.SetSSLValues(null);
            }

        }

        #region ValidateRequests
        /// <summary>
        /// Fetches requests for a supply. The supply number is normalized first, a failed country
        /// check short-circuits, and otherwise a "getRequests" header and a retrieve body go to the
        /// delegate's GetRequest. CodigoEmpresa defaults to "8" when the caller omits it.
        /// </summary>
        public async Task<ServiceResponse> GetRequests(string NumeroSuministro, string CodigoMunicipio, string Username, string NumeroProtocolo, string CodigoEmpresa = "8")
        {
            NumeroSuministro = SupplyCOLCast(NumeroSuministro);

            // A true result refuses the call before any request object is built, so no delegate
            // call happens on this branch.
            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                CaseRetrieveRequest caseRetrieveRequest = new CaseRetrieveRequest();

                Header header = PrepareHeader("getRequests");

                var caseRetrieveBody = PrepareBodyGetRequest(NumeroSuministro, CodigoMunicipio, Username, NumeroProtocolo, CodigoEmpresa);

                caseRetrieveRequest.Body = caseRetrieveBody;
                caseRetrieveRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.GetRequest(caseRetrieveRequest);
                return result;
            }
        }

        /// <summary>
        /// Builds the body by serializing an anonymous object and deserializing that JSON into
        /// CaseRetrieveBody, so values are matched to the body type by property name and names it
        /// lacks are not carried over. Null arguments become empty strings, and Token defaults to
        /// "". NumeroSuministro is serialized as an empty string here whatever the argument holds.
        /// </summary>
        private static CaseRetrieveBody PrepareBodyGetRequest(string NumeroSuministro, string CodigoMunicipio, string Username, string NumeroProtocolo, string CodigoEmpresa = "8", string Token = "")
        {
            string raw_text = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                evvanixID = Properties.BusinessConstants.EvvanixID(),
                NumeroSuministro = string.Empty,
                CodigoMunicipio = CodigoMunicipio ?? string.Empty,
                Username = Username ?? string.Empty,
                NumeroProtocolo = NumeroProtocolo ?? string.Empty,
                CodigoEmpresa = CodigoEmpresa ?? string.Empty,
                Token = Token ?? string.Empty
            });
            CaseRetrieveBody requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<CaseRetrieveBody>(raw_text);

            return requestBody;
        }
        #endregion

        #region RetrieveRequest
        /// <summary>
        /// Follows the same flow, request type and GetRequest delegate call as GetRequests. Only
        /// the header name ("newRequest") and the body builder differ; this builder forwards the
        /// normalized supply number.
        /// </summary>
        public async Task<ServiceResponse> RetrieveRequest(string NumeroSuministro, string CodigoMunicipio, string Username, string NumeroProtocolo, string CodigoEmpresa = "8")
        {
            NumeroSuministro = SupplyCOLCast(NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                CaseRetrieveRequest caseRetrieveRequest = new CaseRetrieveRequest();

                Header header = PrepareHeader("newRequest");

                var caseRetrieveBody = PrepareBodyRetrieveRequest(NumeroSuministro, CodigoMunicipio, Username, NumeroProtocolo, CodigoEmpresa);

                caseRetrieveRequest.Body = caseRetrieveBody;
                caseRetrieveRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.GetRequest(caseRetrieveRequest);
                return result;
            }
        }

        /// <summary>
        /// Uses the same JSON round trip as PrepareBodyGetRequest but keeps NumeroSuministro.
        /// Example: NumeroSuministro null and Username "user1" give a body with NumeroSuministro ""
        /// and Username "user1", CodigoEmpresa "8" by default, and evvanixID from
        /// BusinessConstants.
        /// </summary>
        private static CaseRetrieveBody PrepareBodyRetrieveRequest(string NumeroSuministro, string CodigoMunicipio, string Username, string NumeroProtocolo, string CodigoEmpresa = "8", string Token = "")
        {
            string raw_text = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                evvanixID = Properties.BusinessConstants.EvvanixID(),
                NumeroSuministro = NumeroSuministro ?? string.Empty,
                CodigoMunicipio = CodigoMunicipio ?? string.Empty,
                Username = Username ?? string.Empty,
                NumeroProtocolo = NumeroProtocolo ?? string.Empty,
                CodigoEmpresa = CodigoEmpresa ?? string.Empty,
                Token = Token ?? string.Empty
            });
            CaseRetrieveBody requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<CaseRetrieveBody>(raw_text);

            return requestBody;
        }

        #endregion

        #region NewRequest
        /// <summary>
        /// CodigoEmpresa is accepted but never reaches the body. PrepareBodyNewRequest sets
        /// CodigoEmpresa to "8" and sends Tipo and ArchivoAdjunto as a document when both are set.
        /// </summary>
        public async Task<ServiceResponse> NewRequest(string Nombre, string SegundoNombre, string ApellidoPaterno, string ApellidoMaterno, string TelefonoPrincipal, string TelefonoSecundario, string Direccion, string Nota, string Email, string TipoSolicitud, string SolicitudSubTipo, string NumeroSuministro, string CodigoMunicipio, string CodigoEmpresa, string PuntoReferencia, string NumeroDocumento, string Tipo, string ArchivoAdjunto, string TipoAtencion = "", string Asunto = null, string Estado = null, string Favorabilidad = null, string TipoRegistro = null, string Responsable = null, string NotificacionElectronica = "false")
        {
            NumeroSuministro = SupplyCOLCast(NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                NewCaseRequest newCaseRequest = new NewCaseRequest();

                Header header = PrepareHeader("newRequest");

                // Optional values such as TipoAtencion and NotificacionElectronica are passed
                // through unchanged. Their defaults and fallbacks are applied inside
                // PrepareBodyNewRequest.
                var newCaseBody = PrepareBodyNewRequest(Nombre, SegundoNombre, ApellidoPaterno, ApellidoMaterno, TelefonoPrincipal, TelefonoSecundario, Direccion, Nota, Email, TipoSolicitud, SolicitudSubTipo, NumeroSuministro, CodigoMunicipio, CodigoEmpresa, PuntoReferencia, NumeroDocumento, Tipo, ArchivoAdjunto, TipoAtencion, Asunto, Estado, Favorabilidad, TipoRegistro, Responsable, NotificacionElectronica);

                newCaseRequest.Body = newCaseBody;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.NewRequest(newCaseRequest);
                return result;
            }
        }


        // nueva lectura de medidor.

        public async Task<ServiceResponse> NewRequestMeterReading(string Nombre, string SegundoNombre, string ApellidoPaterno, string ApellidoMaterno, string TelefonoPrincipal, string TelefonoSecundario, string Direccion, string Nota, string Email, string TipoSolicitud, string SolicitudSubTipo, string NumeroSuministro, string CodigoMunicipio, string CodigoEmpresa, string PuntoReferencia, string NumeroDocumento, string Tipo, string ArchivoAdjunto
        )
        {
            // Follows the same checks and "newRequest" header as NewRequest, but the body builder
            // fixes the attention type and state instead of taking them from the caller.
            NumeroSuministro = SupplyCOLCast(NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                NewCaseRequest newCaseRequest = new NewCaseRequest();

                Header header = PrepareHeader("newRequest");

                // Responsable is passed as null explicitly, so the body's Responsable is always
                // null on this path.
                var newCaseBody = PrepareBodyNewRequestMeterReading(Nombre, SegundoNombre, ApellidoPaterno, ApellidoMaterno, TelefonoPrincipal, TelefonoSecundario, Direccion, Nota, Email, TipoSolicitud, SolicitudSubTipo, NumeroSuministro, CodigoMunicipio, CodigoEmpresa, PuntoReferencia, NumeroDocumento, Tipo, ArchivoAdjunto, null);

                newCaseRequest.Body = newCaseBody;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.NewRequest(newCaseRequest);
                return result;
            }
        }
        /// <summary>
        /// Builds the same shape as PrepareBodyNewRequest but with fixed TipoAtencion "TIP005" and
        /// Estado "ESTA007", and without Asunto, Favorabilidad, TipoRegistro or
        /// NotificacionElectronica. The CodigoEmpresa argument is not used; the body carries "8".
        /// TelefonoSecundario must be non-null because its Length is read. A seven-character value
        /// gets a leading "1", so "2345678" becomes "12345678", while a ten-digit value passes
        /// unchanged.
        /// </summary>
        private static NewCaseBody PrepareBodyNewRequestMeterReading(string Nombre, string SegundoNombre, string ApellidoPaterno, string ApellidoMaterno, string TelefonoPrincipal, string TelefonoSecundario, string Direccion, string Nota, string Email, string TipoSolicitud, string SolicitudSubTipo, string NumeroSuministro, string CodigoMunicipio, string CodigoEmpresa, string PuntoReferencia, string NumeroDocumento, string Tipo, string ArchivoAdjunto, string Responsable = null
            )
        {
            NewCaseBody newCaseBody = new NewCaseBody
            {
                CodigoEmpresa = "8",
                Nombre = Nombre,
                SegundoNombre = SegundoNombre,
                ApellidoPaterno = ApellidoPaterno,
                ApellidoMaterno = ApellidoMaterno,
                TelefonoPrincipal = TelefonoPrincipal,
                TelefonoSecundario = TelefonoSecundario.Length == 7 ? "1" + TelefonoSecundario : TelefonoSecundario,
                Direccion = Direccion,
                Nota = Nota,
                Email = Email,
                TipoSolicitud = TipoSolicitud,
                SolicitudSubTipo = SolicitudSubTipo,
                NumeroSuministro = NumeroSuministro,
                CodigoMunicipio = CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion
                {
                    PuntoReferencia = PuntoReferencia
                },

                InformacionContacto = new InformacionContacto
                {
                    NumeroDocumento = NumeroDocumento
                },

                ListaDocumento = ListaDocumentoValidate(Tipo, ArchivoAdjunto),

                Canal = "CAN002",
                evvanixID = Properties.BusinessConstants.EvvanixID(),
                Token = "1",
                TipoAtencion = "TIP005",

                Estado = "ESTA007",
                Responsable = Responsable
                
            };

            return newCaseBody;
        }


        /// <summary>
        /// Modifies the caller's body in place: its supply number and evvanixID are rewritten
        /// before the request is sent. Other fields, including CodigoEmpresa, are sent as given.
        /// </summary>
        public async Task<ServiceResponse> NewRequest(NewCaseBody newCaseBody)
        {
            // The normalized number is written into the caller's object before the country check,
            // so even a refused call leaves the caller's body changed.
            newCaseBody.NumeroSuministro = SupplyCOLCast(newCaseBody.NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                NewCaseRequest newCaseRequest = new NewCaseRequest();

                Header header = PrepareHeader("newRequest");

                var newCaseBody2 = newCaseBody;
                newCaseBody2.evvanixID = Properties.BusinessConstants.EvvanixID();

                newCaseRequest.Body = newCaseBody2;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.NewRequest(newCaseRequest);
                return result;
            }
        }

        /// <summary>
        /// Builds the standard new-case body with Canal "CAN002" and Token "1". A null or empty
        /// TipoAtencion falls back to "TIP004"; any other value is kept as given. Asunto, Estado,
        /// Favorabilidad, TipoRegistro, Responsable and NotificacionElectronica are copied as
        /// given, nulls included. The seven-character rule for TelefonoSecundario applies here as
        /// well, so a null secondary phone throws.
        /// </summary>
        private static NewCaseBody PrepareBodyNewRequest(string Nombre, string SegundoNombre, string ApellidoPaterno, string ApellidoMaterno, string TelefonoPrincipal, string TelefonoSecundario, string Direccion, string Nota, string Email, string TipoSolicitud, string SolicitudSubTipo, string NumeroSuministro, string CodigoMunicipio, string CodigoEmpresa, string PuntoReferencia, string NumeroDocumento, string Tipo, string ArchivoAdjunto, string TipoAtencion = "", string Asunto = null, string Estado = null, string Favorabilidad = null, string TipoRegistro = null, string Responsable = null, string NotificacionElectronica = "false")
        {
            NewCaseBody newCaseBody = new NewCaseBody
            {
                CodigoEmpresa = "8",
                Nombre = Nombre,
                SegundoNombre = SegundoNombre,
                ApellidoPaterno = ApellidoPaterno,
                ApellidoMaterno = ApellidoMaterno,
                TelefonoPrincipal = TelefonoPrincipal,
                TelefonoSecundario = TelefonoSecundario.Length == 7 ? "1" + TelefonoSecundario : TelefonoSecundario,
                Direccion = Direccion,
                Nota = Nota,
                Email = Email,
                TipoSolicitud = TipoSolicitud,
                SolicitudSubTipo = SolicitudSubTipo,
                NumeroSuministro = NumeroSuministro,
                CodigoMunicipio = CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion
                {
                    PuntoReferencia = PuntoReferencia
                },

                InformacionContacto = new InformacionContacto
                {
                    NumeroDocumento = NumeroDocumento
                },

                ListaDocumento = ListaDocumentoValidate(Tipo, ArchivoAdjunto),
                Canal = "CAN002",
                evvanixID = Properties.BusinessConstants.EvvanixID(),
                Token = "1",
                TipoAtencion = string.IsNullOrEmpty(TipoAtencion) ? "TIP004" : TipoAtencion,

                Asunto = Asunto,
                Estado = Estado,
                Favorabilidad = Favorabilidad,
                TipoRegistro = TipoRegistro,
                Responsable = Responsable,
                NotificacionElectronica = NotificacionElectronica
            };

            return newCaseBody;
        }


        /// <summary>
        /// Sends a form-built body. The supply number is normalized in place on the caller's
        /// object, the country check runs, and a copy made by PrepareBodyNewRequestForm is sent
        /// with a "newRequest" header. Unlike NewRequest(NewCaseBody), evvanixID is not set here,
        /// so whatever the caller placed in the body is sent.
        /// </summary>
        public async Task<ServiceResponse> NewRequestForm(NewCaseBody newCaseBody)
        {
            newCaseBody.NumeroSuministro = SupplyCOLCast(newCaseBody.NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                NewCaseRequest newCaseRequest = new NewCaseRequest();

                Header header = PrepareHeader("newRequest");

                var newCaseBody1 = PrepareBodyNewRequestForm(newCaseBody);

                newCaseRequest.Body = newCaseBody1;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.NewRequest(newCaseRequest);
                return result;
            }
        }


        /// <summary>
        /// Sets CodigoEmpresa to "8" on the caller's object, then round-trips the object through
        /// Newtonsoft JSON. The request therefore holds a separate NewCaseBody instance that
        /// contains only what serializes and reads back.
        /// </summary>
        private static NewCaseBody PrepareBodyNewRequestForm(NewCaseBody newCaseBody)
        {
            newCaseBody.CodigoEmpresa = "8";
            string raw_text = Newtonsoft.Json.JsonConvert.SerializeObject(newCaseBody);
            NewCaseBody requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<NewCaseBody>(raw_text);
            return requestBody;
        }
        #endregion

        #region NewRequestEmergencies
        /// <summary>
        /// Sends an emergency case. It uses a "newRequestEmergencies" header and the delegate's
        /// NewRequestEmergencies call instead of NewRequest. TipoAtencion defaults to an empty
        /// string, and no fallback code replaces it on this path.
        /// </summary>
        public async Task<ServiceResponse> NewRequestEmergencies(string Nombre, string SegundoNombre, string ApellidoPaterno, string ApellidoMaterno, string TelefonoPrincipal, string TelefonoSecundario, string Direccion, string Nota, string Email, string TipoSolicitud, string SolicitudSubTipo, string NumeroSuministro, string CodigoMunicipio, string CodigoEmpresa, string PuntoReferencia, string NumeroDocumento, string Tipo, string ArchivoAdjunto, string TipoAtencion = "")
        {
            NumeroSuministro = SupplyCOLCast(NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                NewCaseRequest newCaseRequest = new NewCaseRequest();

                Header header = PrepareHeader("newRequestEmergencies");

                var newCaseBody = PrepareBodyNewRequestEmergencies(Nombre, SegundoNombre, ApellidoPaterno, ApellidoMaterno, TelefonoPrincipal, TelefonoSecundario, Direccion, Nota, Email, TipoSolicitud, SolicitudSubTipo, NumeroSuministro, CodigoMunicipio, CodigoEmpresa, PuntoReferencia, NumeroDocumento, Tipo, ArchivoAdjunto, TipoAtencion);

                newCaseRequest.Body = newCaseBody;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.NewRequestEmergencies(newCaseRequest);

                return result;
            }
        }

        /// <summary>
        /// The CodigoEmpresa argument is not used; "8" is sent. ListaDocumento always holds exactly
        /// one entry built from Tipo and ArchivoAdjunto, even when either is null or empty, because
        /// ListaDocumentoValidate is not called here. No Estado or Responsable is set on this body.
        /// </summary>
        private static NewCaseBody PrepareBodyNewRequestEmergencies(string Nombre, string SegundoNombre, string ApellidoPaterno, string ApellidoMaterno, string TelefonoPrincipal, string TelefonoSecundario, string Direccion, string Nota, string Email, string TipoSolicitud, string SolicitudSubTipo, string NumeroSuministro, string CodigoMunicipio, string CodigoEmpresa, string PuntoReferencia, string NumeroDocumento, string Tipo, string ArchivoAdjunto, string TipoAtencion)
        {
            NewCaseBody newCaseBody = new NewCaseBody
            {
                CodigoEmpresa = "8",
                Nombre = Nombre,
                SegundoNombre = SegundoNombre,
                ApellidoPaterno = ApellidoPaterno,
                ApellidoMaterno = ApellidoMaterno,
                TelefonoPrincipal = TelefonoPrincipal,
                TelefonoSecundario = TelefonoSecundario.Length == 7 ? "1" + TelefonoSecundario : TelefonoSecundario,

                Direccion = Direccion,
                Nota = Nota,
                Email = Email,
                TipoSolicitud = TipoSolicitud,
                SolicitudSubTipo = SolicitudSubTipo,
                NumeroSuministro = NumeroSuministro,
                CodigoMunicipio = CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion
                {
                    PuntoReferencia = PuntoReferencia
                },

                InformacionContacto = new InformacionContacto
                {
                    NumeroDocumento = NumeroDocumento
                },

                ListaDocumento = new List<ListaDocumento>() { new ListaDocumento { ArchivoAdjunto = ArchivoAdjunto, Tipo = Tipo } },
                Canal = "CAN002",
                Token = "1",
                TipoAtencion = TipoAtencion,

                evvanixID = Properties.BusinessConstants.EvvanixID(),
            };

            return newCaseBody;
        }
        #endregion

        #region GenerationPetitioner

        /// <summary>
        /// Sends a street-lighting case. No supply-number normalization happens here. After the
        /// country check, the caller's body is reshaped by PrepareBodyNewRequestStreetLighting and
        /// sent through the delegate's NewRequestStreetLighting with a "newRequest" header.
        /// </summary>
        public async Task<ServiceResponse> NewRequestStreetLighting(NewCaseStreetLightingBody newCaseBody)
        {

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                NewCaseStreetLightingRequest newCaseRequest = new NewCaseStreetLightingRequest();

                Header header = PrepareHeader("newRequest");

                var newCaseBody2 = PrepareBodyNewRequestStreetLighting(newCaseBody);

                newCaseRequest.Body = newCaseBody2;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.NewRequestStreetLighting(newCaseRequest);
                return result;
            }
        }

        /// <summary>
        /// Reshapes the caller's body in place and returns that same object, so the caller sees
        /// every change. Nota must hold at least four parts separated by "#/#" or indexing throws
        /// IndexOutOfRangeException, and parts after the fourth are ignored. Nota,
        /// TelefonoSecundario, InformacionDireccion and ListaDocumento must all be non-null.
        /// </summary>
        private static NewCaseStreetLightingBody PrepareBodyNewRequestStreetLighting(NewCaseStreetLightingBody newCaseBody)
        {
            NewCaseStreetLightingBody newCaseBodyNew = new NewCaseStreetLightingBody();
            newCaseBodyNew = newCaseBody;
            string farolas = string.Empty;
            string potencia = string.Empty;
            string referencia = string.Empty;
            string obs = string.Empty;
            // Example: Nota "3#/#100W#/#poste 5#/#sin luz" splits into farolas "3", potencia
            // "100W", referencia "poste 5" and obs "sin luz".
            string[] listObs = newCaseBodyNew.Nota.Split("#/#");
            farolas = listObs[0];
            potencia= listObs[1];
            referencia = listObs[2];
            obs = listObs[3];
            // A seven-character secondary phone gets a leading "1"; any other length keeps its
            // value.
            newCaseBodyNew.TelefonoSecundario = newCaseBodyNew.TelefonoSecundario.Length == 7 ? "1" + newCaseBodyNew.TelefonoSecundario : newCaseBody.TelefonoSecundario;
            newCaseBodyNew.evvanixID = Properties.BusinessConstants.EvvanixID();
            // With the example above, the note becomes "(sin luz) / App / 3 / Ref: poste 5 / Obs:
            // 100W". The fourth part leads in parentheses, and the second part follows the "Obs:"
            // label.
            newCaseBodyNew.Nota = "(" + obs + ") / App / " + farolas + " / Ref: " + referencia + " / Obs: " + potencia;
            newCaseBodyNew.InformacionDireccion.Lugar = "EEC386"; //Id de municipio del alumbrado publico
            newCaseBodyNew.InformacionDireccion.Barrio = "386091"; //Id de barrio del alumbrado publico
            newCaseBodyNew.InformacionDireccion.TipoVia = "Carrera"; //descripcion del tipo de via del alumbrado publico
            newCaseBodyNew.InformacionDireccion.PuntoReferencia = "cerca al cai"; // punto de referencia del alubrado publico
            // Only the first attached entry is considered. It survives only if both its Tipo and
            // ArchivoAdjunto are non-empty, later entries are dropped, and an empty list stays
            // empty.
            newCaseBodyNew.ListaDocumento = newCaseBodyNew.ListaDocumento.Any() 
                ? ListaDocumentoValidate(newCaseBodyNew.ListaDocumento[0].Tipo, newCaseBodyNew.ListaDocumento[0].ArchivoAdjunto) 
                : new List<ListaDocumento>();
            return newCaseBodyNew;
        }

        #endregion

        #region Meter Reading 
        /// <summary>
        /// Sends a meter reading. The header is "newMeterReading", the body comes from
        /// PrepareBodyMeterReading, and the call goes to the delegate's newMeterReading.
        /// CodigoEmpresa defaults to "1" here, but the body builder does not use it.
        /// </summary>
        public async Task<ServiceResponse> NewMeterReading(string NumeroSuministro, string Lectura, string LecturaDiurna, string LecturaNocturna, string LecturaPunta, string Nota, string MesReferencia, string AnioReferencia, string NombreRemitente, string TelefonoRemitente, string FechaLectura, string ArchivoAdjunto, bool LegibilidadMedidor, string CodigoEmpresa = "1")
        {

            NumeroSuministro = SupplyCOLCast(NumeroSuministro);

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                MeterReadingRequest newCaseRequest = new MeterReadingRequest();

                // The second argument 1 is passed only on this path; every other header in this
                // class uses the one-argument form.
                Header header = PrepareHeader("newMeterReading", 1);

                var newCaseBody = PrepareBodyMeterReading(NumeroSuministro, Lectura, LecturaDiurna, LecturaNocturna, LecturaPunta, Nota, MesReferencia, AnioReferencia,
                NombreRemitente, TelefonoRemitente, FechaLectura, ArchivoAdjunto, LegibilidadMedidor, CodigoEmpresa);

                newCaseRequest.Body = newCaseBody;
                newCaseRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.newMeterReading(newCaseRequest);
                return result;
            }


        }

        /// <summary>
        /// Copies reading values and sender data one to one, all strings apart from the
        /// LegibilidadMedidor flag, and adds evvanixID. CodigoEmpresa is fixed to "8" whatever the
        /// argument holds. Readings, FechaLectura, month and year are not checked or formatted
        /// here, so they reach the service exactly as the caller wrote them.
        /// </summary>
        private static MeterReadingBody PrepareBodyMeterReading(string NumeroSuministro, string Lectura, string LecturaDiurna, string LecturaNocturna, string LecturaPunta, string Nota, string MesReferencia, string AnioReferencia, string NombreRemitente, string TelefonoRemitente, string FechaLectura, string ArchivoAdjunto, bool LegibilidadMedidor, string CodigoEmpresa = "1")
        {

            MeterReadingBody newCaseBody = new MeterReadingBody
            {
                NumeroSuministro = NumeroSuministro,
                Lectura = Lectura,
                LecturaDiurna = LecturaDiurna,
                LecturaNocturna = LecturaNocturna,
                LecturaPunta = LecturaPunta,
                CodigoEmpresa = "8",
                Nota = Nota,
                MesReferencia = MesReferencia,
                AnioReferencia = AnioReferencia,
                NombreRemitente = NombreRemitente,
                TelefonoRemitente = TelefonoRemitente,
                FechaLectura = FechaLectura,
                ArchivoAdjunto = ArchivoAdjunto,
                LegibilidadMedidor = LegibilidadMedidor,
                evvanixID = Properties.BusinessConstants.EvvanixID()
            };

            return newCaseBody;
        }

        #endregion


        #region UpdateRequest
        /// <summary>
        /// Sends a status update. No supply number is involved, so SupplyCOLCast is skipped. After
        /// the country check, an "updateRequest" header and a CaseUpdateBody are sent through the
        /// delegate's SendDistributedGenerationInfo call.
        /// </summary>
        public async Task<ServiceResponse> UpdateRequest(string caseNumber,string status)
        {

            if (ValidateCountryParams())
            {
                return new ServiceResponse()
                {
                    Success = false,
                    Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            else
            {

                CaseUpdateRequest caseUpdateRequest = new CaseUpdateRequest();

                Header header = PrepareHeader("updateRequest");

                var caseRetrieveBody = PrepareBodyUpdateRequest(caseNumber, status);

                caseUpdateRequest.Body = caseRetrieveBody;
                caseUpdateRequest.Header = header;
                var result = await CaseServiceDelegate.Instance.SendDistributedGenerationInfo(caseUpdateRequest);
                return result;
            }
        }

        /// <summary>
        /// Estado is always "1", and the caller's status goes into Subestado; Canal is "CAN002", as
        /// in the new-case bodies. No evvanixID is set on this body. Example: caseNumber "C-100"
        /// with status "5" gives NumeroCaso "C-100", Estado "1" and Subestado "5".
        /// </summary>
        private static CaseUpdateBody PrepareBodyUpdateRequest(string caseNumber, string status)
        {
            
            CaseUpdateBody requestBody = new CaseUpdateBody()
            {
                Canal = "CAN002",
                NumeroCaso = caseNumber,
                Estado = "1",
                Subestado = status
            };

            return requestBody;
        }
        #endregion

        /// <summary>
        /// Turns a Tipo and attachment pair into a document list for the new-case, meter-reading
        /// case and street-lighting builders. It returns a one-entry list only when both strings
        /// are non-empty; otherwise it returns an empty list, never null, so callers can assign the
        /// result directly. Example: Tipo "PDF" with ArchivoAdjunto "" yields an empty list.
        /// </summary>
        private static List<ListaDocumento> ListaDocumentoValidate(string Tipo,string ArchivoAdjunto)
        {
            List<ListaDocumento> result = new List<ListaDocumento>();
            if (!string.IsNullOrEmpty(Tipo) && !string.IsNullOrEmpty( ArchivoAdjunto))
            {
                result = new List<ListaDocumento>()
                {
                    new ListaDocumento { Tipo = Tipo, ArchivoAdjunto = ArchivoAdjunto }
                };
            }            
            return result;
        }

    }
}
