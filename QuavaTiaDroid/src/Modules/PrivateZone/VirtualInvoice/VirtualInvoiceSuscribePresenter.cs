/*
 * Subscribes the first stored supply to the digital invoice, updates its subscription email and
 * drives the matching screen. Every method reads the first SupplyPrincipal and UserSession, and
 * the DigitalTicketStatus records, from the Realm store. After the invoice facade reports success,
 * the async handlers write subscription flags or the email back inside Realm write transactions
 * and then report to the view. A successful subscription also starts a case-creation request.
 * OnDestroy clears the view, and the async handlers call it with ?. so a result that arrives
 * afterwards is dropped.
 */
using Data.models.Session;
using Data.models.Home;
using System.Linq;
using System.Collections.Generic;
using Common.functions;
using System;
using Data.services.Result;
using Bussiness.Facade;
using Bussiness.Base;

namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice
{

    public class VirtualInvoiceSuscribePresenter : Core.BasePresenter
    {
        IVirtualInvoiceSuscribeView view;
        /// <summary>
        /// Passed as the status argument when an update succeeds, where the subscribe path passes
        /// StatusCode instead.
        /// </summary>
        int StatusCodeUpdate = 2;

        /// <summary>
        /// Never assigned in this class, so the subscribe success callback receives 0.
        /// </summary>
        int StatusCode;

        /// <summary>
        /// One of these two extras is handed to the terms screen, depending on whether the screen
        /// is in edit mode.
        /// </summary>
        const string EXTRA_INVOICE = "INVOICE";
        const string EXTRA_INVOICE_EDIT = "INVOICE_EDIT";
        /// <summary>
        /// Passed as the second argument of SubcribeDigitalInvoice.
        /// </summary>
        string CodigoEmpresa = "8";
        public VirtualInvoiceSuscribePresenter(IVirtualInvoiceSuscribeView view)
        {
            this.view = view;
        }

        /// <summary>
        /// The loading dialog is hidden before the response check, so it closes even when that
        /// check ends the method early.
        /// </summary>
        public async void ClickBtnSaveSuscribe()
        {
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            List<DigitalTicketStatus> digitalTicket = DataManager.RealmInstance.All<DigitalTicketStatus>().ToList();
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            // A null stored email becomes an empty string; the session and its userData must
            // already exist, or this line throws.
            string email = userSession.userData.Email != null ? userSession.userData.Email.Trim() : "";
            view?.ShowLoadingDialog();

            var serviceResponse = await BusinessBase<InvoiceBusinessFacade>.Instance.SubcribeDigitalInvoice(supplyPrincipal.CodigoSuministro, this.CodigoEmpresa, userSession.Username, email, "", "", "true");

            view?.HideLoadingDialog();
            // When RetrieveResponse returns true, the method stops without any success or error
            // callback.
            if (await App.SSLExceptionManager.SSLExceptionManagerCore.RetrieveResponse(serviceResponse)) return;

            if (serviceResponse.Success)
            {
                // Each ticket whose NumeroSuministro matches the supply is flagged in its own
                // write transaction, because Realm objects may only be changed inside Write.
                foreach (DigitalTicketStatus item in digitalTicket)
                {
                    if (supplyPrincipal.CodigoSuministro == item.NumeroSuministro)
                    {
                        DataManager.RealmInstance.Write(() =>
                        {
                            item.EstadoSuscripcion = true;
                        });
                    }
                }
                DataManager.RealmInstance.Write(() =>
                {
                    supplyPrincipal.suscriptionStatus = true;
                });
                // CallCreateCase is async void and is not awaited, so the case request runs
                // alongside the success report and its outcome cannot change it.
                CallCreateCase();
                // While the SSL manager reports a process running, the success callback is
                // skipped.
                if (App.SSLExceptionManager.SSLExceptionManagerCore.IsRunningProcess())
                {
                    return;
                }
                view?.GetInvoiceSuscribeSuccess(true, StatusCode);
            }
            else
            {
                view?.GetInvoiceSuscribeError(false, serviceResponse.StatusCode);
            }

        }

        /// <summary>
        /// Sends the given email as the new subscription address for the first stored supply and
        /// reports the result with StatusCodeUpdate.
        /// </summary>
        public async void ClickBtnUpdateSuscribe(string email)
        {
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            view?.ShowLoadingDialog();
            var serviceResponse = await BusinessBase<InvoiceBusinessFacade>.Instance.UpdateDigitalInvoice(supplyPrincipal.CodigoSuministro, userSession.Username, email, "true");
            view?.HideLoadingDialog();
            if (await App.SSLExceptionManager.SSLExceptionManagerCore.RetrieveResponse(serviceResponse)) return;
            if (serviceResponse.Success)
            {
                // A successful response with any status other than OK still reports success at the
                // end, but it leaves the stored flag and email unchanged.
                if (serviceResponse.StatusCode == ResponseStatusCode.OK)
                {

                    // Only the first matching ticket is flagged here, while the subscribe path
                    // flags every match.
                    DigitalTicketStatus digitalTicket_p = DataManager.RealmInstance.All<DigitalTicketStatus>()
                        .Where(x => (x.NumeroSuministro == supplyPrincipal.CodigoSuministro)).FirstOrDefault();
                    if (digitalTicket_p != null)
                    {
                        DataManager.RealmInstance.Write(() =>
                        {
                            digitalTicket_p.EstadoSuscripcion = true;
                        });

                    }

                    // The session is read again and null-checked before the stored email is
                    // overwritten with the one sent.
                    UserSession userSession_l = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
                    if (userSession_l != null && userSession_l.userData != null)
                    {
                        DataManager.RealmInstance.Write(() =>
                        {
                            userSession_l.userData.Email = email;
                        });
                    }
                }
                view?.GetInvoiceSuscribeSuccess(true, StatusCodeUpdate);
            }
            else
            {
                view?.GetInvoiceSuscribeError(false, serviceResponse.StatusCode);
            }
        }

        /// <summary>
        /// Fills the supply header and, when the supply has a ticket, the subscription email text.
        /// </summary>
        public void LoadDataForGeneralInfoSupply()
        {
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            List<DigitalTicketStatus> digitalTicket = DataManager.RealmInstance.All<DigitalTicketStatus>().ToList();
            string email = userSession.userData.Email != null ? userSession.userData.Email.Trim() : "";
            // SetInvoiceSuscribeText runs once for each matching ticket, so with no match the
            // email text is not set.
            foreach (DigitalTicketStatus item in digitalTicket)
            {
                if (supplyPrincipal.CodigoSuministro == item.NumeroSuministro)
                {
                    view.SetInvoiceSuscribeText(email);
                }
            }

            if (supplyPrincipal != null)
            {
                // Dots are removed and the municipality code is appended. For example, "CL. 10
                // NORTE" with code "11" becomes "CL 10 NORTE, 11", and the next lines lower-case
                // and title-case it to "Cl 10 Norte, 11".
                string Direccion = supplyPrincipal.Direccion.Replace(".", "").Trim() + ", " + supplyPrincipal.CodigoMunicipio;
                // The check digit from AddCheckDigitCol follows the supply code after a hyphen.
                string Suministro = "Nº de cliente " + supplyPrincipal.CodigoSuministro + "-" + ValidationUtility.AddCheckDigitCol(supplyPrincipal.CodigoSuministro);
                // ToTitleCase follows the current culture's text rules, so the result can differ
                // between device locales.
                string Direccion_v = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Direccion.ToLower());
                view.SetInfoToGeneralInfoSupply(Direccion_v, Suministro);

            }


        }
        public void SetAllComponentOk(string email, bool checkSuscribe)
        {
            // The email passes when ValidateEmail accepts it or when its trimmed length equals
            // CommonsConstantsCO.NO_ERROR_GENERAL.
            bool checkBool = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidateEmail(email) || email.Trim().Length == CommonsConstantsCO.NO_ERROR_GENERAL ? true : false;

            // The affiliate button is enabled only when the checkbox is ticked and the email
            // passes.
            if (checkSuscribe && checkBool)
            {
                view.ShowEnableButtonToAffiliate();
            }
            else
            {
                view.ShowDisabledButtonToAffiliate();
            }
        }

        public void TextChangeEmailText(string email)
        {

            // Same email rule as SetAllComponentOk, but the update button does not depend on any
            // checkbox.
            bool checkBool = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidateEmail(email) || email.Trim().Length == CommonsConstantsCO.NO_ERROR_GENERAL ? true : false;

            if (checkBool)
            {
                view.ShowEnableButtonToUpdate();
            }
            else
            {
                view.ShowDisabledButtonToUpdate();
            }
        }

        public void PrepareClickedTermsAndConditions(bool EditSuscribe)
        {
            if (EditSuscribe)
            {
                view.GoToTermsAndConditionsActivity(EXTRA_INVOICE_EDIT);
            }
            else

            {
                view.GoToTermsAndConditionsActivity(EXTRA_INVOICE);
            }
        }

        /// <summary>
        /// Each ticket matching the supply selects the affiliate components when it is unsubscribed
        /// and the update components otherwise. With no match, neither set is shown.
        /// </summary>
        public void ShowElementsLayout()
        {
            List<DigitalTicketStatus> digitalTickets = DataManager.RealmInstance.All<DigitalTicketStatus>().ToList();
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            foreach (DigitalTicketStatus item in digitalTickets)
            {
                if (supplyPrincipal.CodigoSuministro == item.NumeroSuministro)
                {
                    if (item.EstadoSuscripcion == false)
                    {
                        view.ShowComponentsWhenIsAffiliate();
                    }
                    else
                    {
                        view.ShowComponentsWhenIsUpdate();
                    }
                }
            }

        }
        /// <summary>
        /// Builds a case from the session and supply, turning null or empty fields into empty
        /// strings. The note carries the supply code.
        /// </summary>
        private async void CallCreateCase()
        {
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            var newcase = new Data.models.Request.Case.Create.NewCaseBody()
            {
                CodigoEmpresa = "8",
                Nombre = String.IsNullOrEmpty(userSession.userData.Nombre) ? string.Empty : userSession.userData.Nombre,
                SegundoNombre = String.IsNullOrEmpty(userSession.userData.SegundoNombre) ? string.Empty : userSession.userData.SegundoNombre,
                ApellidoPaterno = String.IsNullOrEmpty(userSession.userData.ApellidoPaterno) ? string.Empty : userSession.userData.ApellidoPaterno,
                ApellidoMaterno = String.IsNullOrEmpty(userSession.userData.ApellidoMaterno) ? string.Empty : userSession.userData.ApellidoMaterno,
                TelefonoPrincipal = String.IsNullOrEmpty(userSession.userData.TelefonoPrincipal) ? string.Empty : userSession.userData.TelefonoPrincipal,
                TelefonoSecundario = String.IsNullOrEmpty(userSession.userData.TelefonoSecundario) ? string.Empty : userSession.userData.TelefonoSecundario,
                Direccion = String.IsNullOrEmpty(supplyPrincipal.Direccion) ? string.Empty : supplyPrincipal.Direccion,
                Nota = "Afiliación factura virtual: " + supplyPrincipal.CodigoSuministro,
                Email = String.IsNullOrEmpty(userSession.userData.Email) ? string.Empty : userSession.userData.Email,

                TipoSolicitud = "MOT023",
                SolicitudSubTipo = "SUBMOT_318",

                NumeroSuministro = supplyPrincipal.CodigoSuministro,
                CodigoMunicipio = supplyPrincipal.CodigoMunicipio,
                InformacionDireccion = new Data.models.Request.Case.Create.InformacionDireccion
                {
                    PuntoReferencia = string.Empty
                },
                InformacionContacto = new Data.models.Request.Case.Create.InformacionContacto
                {
                    NumeroDocumento = String.IsNullOrEmpty(userSession.userData.IdCliente) ? string.Empty : userSession.userData.IdCliente
                },
                ListaDocumento = new List<Data.models.Request.Case.Create.ListaDocumento>() {
                        new Data.models.Request.Case.Create.ListaDocumento()
                        {
                            ArchivoAdjunto=string.Empty,
                            Tipo="image/png"
                        } },
                Token = "1",
                TipoAtencion = "CONSULTA",
                Estado = "ESTA007"
            };

            // The response goes only through RetrieveResponse, and nothing is reported to the
            // view.
            var serviceResponse = await BusinessBase<CaseBusinessFacade>.Instance.NewRequest(newcase);
            var response = await App.SSLExceptionManager.SSLExceptionManagerCore.RetrieveResponse(serviceResponse);
        }

        /// <summary>
        /// After this, the async handlers skip their view calls, because they reach the view
        /// through ?.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
