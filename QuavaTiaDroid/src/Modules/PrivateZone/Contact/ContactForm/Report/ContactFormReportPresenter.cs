/*
 * Validation and submission logic for the contact form, driven through IContactFormReportView.
 * ValidateFields runs on every input change to redirect emergencies or toggle the send button, and
 * OnClickedAttachPhoto routes to the gallery, the camera or a permission request. SendRequest
 * builds a NewCaseBody from the principal supply, the user session and the form, sends it, and
 * picks an error dialog or the summary by status code. Once OnDestroy clears view, the
 * null-conditional view calls are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using Bussiness.Base;
using Bussiness.Facade;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Report
{
    /// <summary>
    /// Request, complaint or claim about the principal supply. The type, reason, sub-reason and
    /// observation are required; a photo and the electronic notification are optional. An
    /// emergency is not filed here: choosing it leads to the emergency report.
    /// </summary>
    public class ContactFormReportPresenter : BasePresenter
    {
        /// <summary>
        /// This is compared with the displayed type text, so the type string array must contain
        /// exactly this entry for the emergency redirect to trigger.
        /// </summary>
        public const string EMERGENCY_TYPE = "Emergencia";

        private IContactFormReportView view;

        public ContactFormReportPresenter(IContactFormReportView view)
        {
            this.view = view;
        }

        public void LoadSupply()
        {
            var supply = view?.GetsupplyPrincipal();
            if (supply == null)
            {
                return;
            }
            // Dots are removed, the municipality code is appended after a comma, and the text is
            // lowered before ToTitleCase, because ToTitleCase leaves all-capital words unchanged.
            // For example, "ABC. DEF" becomes "Abc Def, " followed by the title-cased code.
            string address = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio).ToLower());
            view?.ShowSupplyBar(address, supply.CodigoSuministro);
            view?.ShowAttachPhotoView();
        }

        /// <summary>
        /// The next button is enabled only when a type other than the hint and an emergency, a
        /// reason, a sub-reason and an observation are given.
        /// </summary>
        public void ValidateFields()
        {
            // Codes must be refreshed from the spinner positions first, because GetReason and
            // GetSubReason return the stored codes.
            view?.UpdateReasonValue();
            string type = view?.GetReasonType();
            if (type == EMERGENCY_TYPE)
            {
                // The redirect happens as soon as the type is chosen, before any other field is
                // checked, and the button state is left as it was.
                view?.NavigateToEmergency();
                return;
            }
            bool valid = !string.IsNullOrEmpty(type) && type != view?.GetSpinnerHint()
                && !string.IsNullOrEmpty(view?.GetReason())
                && !string.IsNullOrEmpty(view?.GetSubReason())
                && !string.IsNullOrWhiteSpace(view?.GetObservation());
            if (valid)
                view?.EnableNextButton();
            else
                view?.DisableNextButton();
        }

        public void OnClickedAttachPhoto(bool fromCamera)
        {
            // The gallery needs no permission check here. The camera opens only when the
            // permission is already granted; otherwise a request is made, and the activity opens
            // the camera if it is granted.
            if (!fromCamera)
            {
                view?.NavigateToGalery();
            }
            else if (view?.HasCameraPermission() == true)
            {
                view?.NavigateToCamera();
            }
            else
            {
                view?.RequestCameraPermision();
            }
        }

        public async void SendRequest()
        {
            var supply = view?.GetsupplyPrincipal();
            var user = view?.GetsUserSession();
            // Without a principal supply or a user session, no request is sent and the
            // invalid-data dialog is shown.
            if (supply == null || user == null)
            {
                view?.ShowInvalidData();
                return;
            }

            // Missing user and supply strings are sent as empty strings. TipoAtencion carries the
            // displayed type text while the reason fields carry codes, and the document list
            // always holds one PNG entry, which is empty when there is no photo.
            var body = new NewCaseBody
            {
                Nombre = user.Nombre ?? string.Empty,
                SegundoNombre = user.SegundoNombre ?? string.Empty,
                ApellidoPaterno = user.ApellidoPaterno ?? string.Empty,
                ApellidoMaterno = user.ApellidoMaterno ?? string.Empty,
                TelefonoPrincipal = user.TelefonoPrincipal ?? string.Empty,
                TelefonoSecundario = user.TelefonoSecundario ?? string.Empty,
                Email = user.Email ?? string.Empty,
                Direccion = supply.Direccion ?? string.Empty,
                Nota = view.GetObservation().Trim(),
                TipoSolicitud = view.GetReason(),
                SolicitudSubTipo = view.GetSubReason(),
                TipoAtencion = view.GetReasonType(),
                NumeroSuministro = supply.CodigoSuministro,
                CodigoMunicipio = supply.CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion { PuntoReferencia = string.Empty },
                InformacionContacto = new InformacionContacto { NumeroDocumento = user.IdCliente ?? string.Empty },
                ListaDocumento = new List<ListaDocumento> { new ListaDocumento { Tipo = "image/png", ArchivoAdjunto = PhotoToBase64(view.GetAttachPhoto()) } },
                NotificacionElectronica = view.GetElectronicNotifCheckBox() ? "true" : "false",
                evvanixID = Bussiness.Properties.BusinessConstants.EvvanixID(),
                Token = "1",
                Estado = "ESTA007"
            };

            view?.ShowLoading();
            ServiceResponse response = await BusinessBase<CaseBusinessFacade>.Instance.NewRequestForm(body);
            // When RetrieveResponse returns true, only the loading is hidden and no dialog or
            // navigation follows.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            switch (response.StatusCode)
            {
                // -1 maps to the no-internet dialog and -999 to the system error. Any other code
                // goes to the summary, with a null body when ResponseBody is not a
                // NewRequestResponse.
                case -1:
                    view?.ShowInternetError();
                    break;
                case -999:
                    view?.ShowSystemError();
                    break;
                default:
                    view?.NavigateToContactFormSummary(response, (response.ResponseBody as NewRequestResponse)?.Body);
                    break;
            }
        }

        /// <summary>
        /// The attached photo goes as PNG in base64; without one the attachment is empty.
        /// </summary>
        private static string PhotoToBase64(Bitmap photo)
        {
            if (photo == null)
            {
                return string.Empty;
            }
            using (var stream = new MemoryStream())
            {
                // PNG is lossless, so the quality argument of 100 has no effect on the output.
                photo.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
