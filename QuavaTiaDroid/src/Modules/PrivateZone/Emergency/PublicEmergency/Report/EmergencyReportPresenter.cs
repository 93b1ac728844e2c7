/*
 * Backs the public emergency report form. It loads the address passed on from the map screen and
 * keeps the report button enabled only while a real reason and an observation are entered. On
 * submit it builds a street-lighting case request from the form, the optional photo, the stored
 * user session and the chosen address. Camera use waits on permission, and every view call uses
 * ?., so nothing runs after OnDestroy clears the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using Data.models.Response.Case.Create;
using Data.models.Request.Case.Create;
using Data.models.Session;
using Common.functions;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Report
{
    public class EmergencyReportPresenter : BasePresenter
    {
        IEmergencyReportView view;

        /// <summary>
        /// Longest DireccionXY.Direccion that is sent; GetCaseBody cuts longer text.
        /// </summary>
        const int ADDRESS_MAX_LENGTH = 80;

        public EmergencyReportPresenter(IEmergencyReportView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Runs in this order, so the header is drawn after the address extra has been read.
        /// </summary>
        internal void GetResultAddress()
        {
            view?.GetAddressExtra();
            view?.ShowAddressHeader();
            view?.ShowAttachPhotoView();
        }

        /// <summary>
        /// A new dictionary is built on each call. Each value pairs a reason code with a sub-reason
        /// code, and adding the same label twice would throw ArgumentException.
        /// </summary>
        public Dictionary<string, Reason> GetReasonDictionary()
        {
            Dictionary<string, Reason> reasons = new Dictionary<string, Reason>();
            reasons.Add("Otras anomalías", new Reason("MOTCO001", "SUBCO039"));
            reasons.Add("Postes torcidos o rotos", new Reason("MOTCO001", "SUBCO047"));
            reasons.Add("Chispas en línea, transformador o medidor/Explosiones/Incendios", new Reason("MOTCO005", "SUBCO009"));
            return reasons;
        }

        internal void OnBackClicked()
        {
            view?.DoBack();
        }

        /// <summary>
        /// The button is enabled only when three checks pass in order: both the placeholder and the
        /// selected reason are non-empty, the selection differs from the placeholder, and the
        /// observation is non-empty. Choosing the placeholder or clearing the observation disables
        /// it again. The reference input is not checked.
        /// </summary>
        internal void  ValidateReportButton()
        {
            string emptyReason = view?.GetEmptyReason();
            string reason = view?.GetReasonInput();
            if (string.IsNullOrEmpty(emptyReason)|| string.IsNullOrEmpty(reason))
            {
                view?.DisableReportButton();
                return;
            }

            if (reason.Equals(emptyReason))
            {
                view?.DisableReportButton();
                return;
            }

            string observation = view?.GetObservationInput();

            if (string.IsNullOrEmpty(observation))
            {
                view?.DisableReportButton();
                return;
            }

            view?.EnableReportButton();
        }

        /// <summary>
        /// Loading is hidden on both error paths and on success. The body type is compared exactly,
        /// so any other type, even a subclass, is reported as an error.
        /// </summary>
        internal async void CreateReport()
        {
            view?.ShowLoading();

            NewCaseStreetLightingBody body = GetCaseBody();
            var response = Bussiness.Base.BusinessBase<Bussiness.Facade.CaseBusinessFacade>.Instance;
            Data.services.Result.ServiceResponse serviceResponse = await response.NewRequestStreetLighting(body);
            if (!serviceResponse.Success)
            {
                view?.ShowReportError();
                view?.HideLoading();
                return;
            }
            if (serviceResponse.ResponseBody.GetType() != typeof(NewRequestResponse))
            {
                view?.ShowReportError();
                view?.HideLoading();
                return;
            }
            NewRequestResponse createResponse = (NewRequestResponse)serviceResponse.ResponseBody;
            view?.ShowReportSuccess(createResponse.Body);
            view?.HideLoading();
        }

        /// <summary>
        /// Reads every input from the view at call time. It needs the view to return an address and
        /// the local store to hold a user session, since both are dereferenced directly.
        /// </summary>
        private NewCaseStreetLightingBody GetCaseBody()
        {
            string observation = view?.GetObservationInput();
            string reference = view?.GetReferenceInput() ?? string.Empty;
            string reason = view?.GetReasonCode();
            string subReason = view?.GetSubReasonCode();
            DireccionXY resultAddress = view?.GetAddressXY();
            Android.Graphics.Bitmap photo = view?.GetAttachPhoto();
            string municipio = resultAddress.Municipio;

            string file = string.Empty;
            string type = string.Empty;
            // A photo is compressed as PNG, which ignores the quality value of 50, and its bytes
            // are Base64-encoded. With no photo, the single document entry is still sent, with
            // empty file and type.
            if(photo != null)
            {
                MemoryStream stream = new MemoryStream();
                photo.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 50, stream);
                Android.Graphics.Bitmap decode = Android.Graphics.BitmapFactory.DecodeStream(stream);
                file = Convert.ToBase64String(stream.ToArray());
                type = "image/png";
            }


            // The first stored session supplies the name, phones, email and document number. Each
            // null or empty field is sent as an empty string.
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            // For example, Calle "Main" and NumeroCalle "12" give "Main 12".
            string address = resultAddress.Calle +" "+ resultAddress.NumeroCalle;

            // For Nota, reference "Gate" and observation "No light" give "#/##/#Gate#/#No light",
            // with the first two slots left empty. The reference is also sent as PuntoReferencia.
            NewCaseStreetLightingBody body = new NewCaseStreetLightingBody
            {
                CodigoEmpresa = "1",
                Nombre = string.IsNullOrEmpty(userSession.userData.Nombre) ? string.Empty : userSession.userData.Nombre,
                SegundoNombre = string.IsNullOrEmpty(userSession.userData.SegundoNombre) ?string.Empty: userSession.userData.SegundoNombre,
                ApellidoPaterno = string.IsNullOrEmpty(userSession.userData.ApellidoPaterno) ? string.Empty: userSession.userData.ApellidoPaterno,
                ApellidoMaterno = string.IsNullOrEmpty(userSession.userData.ApellidoMaterno) ? string.Empty: userSession.userData.ApellidoMaterno,
                TelefonoPrincipal = string.IsNullOrEmpty(userSession.userData.TelefonoPrincipal) ? string.Empty: userSession.userData.TelefonoPrincipal,
                TelefonoSecundario = string.IsNullOrEmpty(userSession.userData.TelefonoSecundario)?string.Empty: userSession.userData.TelefonoSecundario,
                Direccion = address,
                // The street-lighting request reads the note as lights#/#power#/#reference#/#observation.
                Nota = string.Join("#/#", string.Empty, string.Empty, reference, observation),
                Email = string.IsNullOrEmpty(userSession.userData.Email)? string.Empty: userSession.userData.Email,
                TipoSolicitud = reason,
                SolicitudSubTipo = subReason,
                InformacionDireccion = new InformacionDireccion()
                {
                    PuntoReferencia = reference,
                },
                InformacionContacto = new InformacionContacto() {NumeroDocumento = string.IsNullOrEmpty(userSession.userData.IdCliente)?string.Empty:userSession.userData.IdCliente},
                NumeroSuministro = string.Empty,
                CodigoMunicipio = municipio,
                ListaDocumento = new List<ListaDocumento>(){ new ListaDocumento() { ArchivoAdjunto = file, Tipo = type}},
                DireccionXY = resultAddress,
                Token = "1",
            };

            // Shortens the address description in place. A 95-character Direccion keeps its first
            // 80 characters, while null, empty or shorter values pass through unchanged.
            if (!string.IsNullOrEmpty(body.DireccionXY.Direccion) && body.DireccionXY.Direccion.Length > ADDRESS_MAX_LENGTH )
            {
                body.DireccionXY.Direccion = body.DireccionXY.Direccion.Substring(0, ADDRESS_MAX_LENGTH);
            }

            return body;
        }

        /// <summary>
        /// With camera permission it opens the camera at once; otherwise it only asks for the
        /// permission. The gallery path below opens with no permission check.
        /// </summary>
        internal void OnCameraClicked()
        {
            if (view?.HasCameraPermission() == true)
            {
                view?.NavigateToCamera();
                return;
            }
            view?.RequestCameraPermision();
        }

        internal void OnGalleryClicked()
        {
            view?.NavigateToGalery();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
