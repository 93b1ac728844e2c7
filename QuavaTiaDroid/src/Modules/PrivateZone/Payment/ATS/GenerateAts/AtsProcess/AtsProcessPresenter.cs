/*
 * Runs the payment-extension request for one supply. The view's click handler first opens a
 * support case that carries the customer's contact data and the supply's balance. It then submits
 * the extension with the new case number and tells the view to approve, reject or show an error.
 * The presenter keeps only the view reference and four contact strings copied from the stored user
 * session; all other data is read from Realm or asked from the view when needed. The creation path
 * checks view again after its awaits, because OnDestroy can clear it while a request is still
 * running. SendMail builds and sends the confirmation email on its own, and it needs GetData to
 * have filled the email field first.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Request.Case.Create;
using Data.models.Request.Notification;
using Data.models.Response.Case.Create;
using Data.models.Response.Payment.Create;
using Data.models.Response.Supply.Retrive;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsProcess
{
    /// <summary>
    /// Presenter for the payment extension screen. It opens a support case, records the new due
    /// date against that case and can email a confirmation. The view is cleared in OnDestroy, so
    /// calls that resume after an await may find it null.
    /// </summary>
    public class AtsProcessPresenter : BasePresenter
    {
        /// <summary>
        /// Set in the constructor and cleared by OnDestroy. Any code that uses it after an await
        /// has to allow for it being null by then.
        /// </summary>
        IAtsProcessView view;
        /// <summary>
        /// These four strings are written only by GetData, from the first stored UserSession. Until
        /// GetData runs they are null, and they keep their values until it runs again.
        /// </summary>
        string documentType;
        string documentNumber;
        string contactPhone;
        string email;

        public AtsProcessPresenter(IAtsProcessView view)
        {
            // No null check is made here. A null view makes OnClickedCreateAtsAsync return at
            // once, but methods that call the view directly, such as SendToResume, need it to be
            // set.
            this.view =  view;
        }

        public override void OnDestroy()
        {
            // Clearing the reference is how pending async work learns the screen is gone. Each
            // view == null check after an await ends that path without calling the view.
            view = null;
        }

        /// <summary>
        /// Async void, so any exception thrown after the first await is not caught by the caller.
        /// Order matters: the case must exist before CreateAts, because its number is sent with the
        /// extension.
        /// </summary>
        public async void OnClickedCreateAtsAsync()
        {
            // The view is checked here and again after each await, since a screen destroyed
            // mid-request leaves view null for the later calls.
            if (view == null)
                return;

            // HideLoading at the end of this method pairs with this call on both success and
            // rejection. The early returns for a destroyed view skip it, and so does an exception
            // thrown from the awaited calls.
            view.ShowLoading();

            // Create a new Case
            string caseNumber = await CreateSalesforceRequestCase();
            if (view == null)
                return;
            // A null or empty case number means the case request failed, and
            // CreateSalesforceRequestCase has already sent the view to the rejection path. Loading
            // is still hidden below.
            if (!string.IsNullOrEmpty(caseNumber))
            {
                // CreateAts reads the supply number and both dates from the view before its own
                // await, so it must start while the view is present; the check above ensures that.
                bool atsCreated = await CreateAts(caseNumber);
                if (view == null)
                    return;
                // A false result has already sent the view to rejection or to the generic error
                // inside CreateAts, so here only loading is hidden.
                if (atsCreated)
                {
                    // The case number is stored only when both the case and the extension succeed.
                    // A case created without an accepted extension is not kept by the view.
                    view.StoreCaseNumber(caseNumber);
                    // Navigation comes after the number is stored. Swapping these two lines would
                    // leave the view without the case number when the approval step begins.
                    view.SendToApprove();
                }
            }

            // Reached on every outcome that keeps the view alive, including a failed case or a
            // refused extension, so the loading indicator is not left showing.
            view.HideLoading();
        }

        public void OnClickedReturnToResume()
        {
            // Console.Write adds no newline, so this text can run into the next console output on
            // the same line.
            Console.Write("Onclicked Resume");
            // Goes through the public SendToResume, so the click and direct callers share one path
            // to the view.
            SendToResume();
        }

        /// <summary>
        /// Copies contact fields from the first UserSession in Realm. A missing session makes
        /// FirstOrDefault return null and the next line throws. Only the email field is read later,
        /// by SendMail, so GetData must run before it.
        /// </summary>
        public void GetData()
        {
            UserSession session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            // Each value is copied as it stands, with no trimming or checks, so empty values in
            // the session reach the fields unchanged.
            documentType = session.userData.TipoDocumentoIdentidad;
            documentNumber = session.userData.NumeroDocumentoIdentidad;
            contactPhone = session.userData.TelefonoPrincipal;
            email = session.userData.Email;
        }

        /// <summary>
        /// Returns the new case number, or null after sending the view to the rejection path. The
        /// balance placed in the note falls back to "0" when the supply data request fails.
        /// </summary>
        private async Task<string> CreateSalesforceRequestCase()
        {
            string atsValue = "0";  // Default value to use in case it is not possible to get info from supply

            // The same SupplyPrincipal gives the code for the balance lookup here and the
            // NumeroSuministro field of the case body below, so both refer to one supply.
            var supply = DataManager.RealmInstance.All<Data.models.Home.SupplyPrincipal>().FirstOrDefault();
            // Assumes at least one SupplyPrincipal is stored. With none, supply is null and this
            // line throws.
            var response = await BusinessBase<LoadSupplyPrincipalBusinessFacade>.Instance.ChargeDataGeneralData(supply.CodigoSuministro);
            // A view cleared during the lookup stops here, before any case request is sent, and
            // the null return makes the caller skip the extension.
            if (view == null)
                return null;

            // When the lookup fails, atsValue stays "0". Nothing is shown to the user, and the
            // case is still created with that value in its note.
            if (response.Success)
            {
                // The cast assumes ResponseBody is a SupplyGeneralDataResponseFaro whenever
                // Success is true. Any other type throws InvalidCastException, and no fallback
                // catches it.
                var generalData = (SupplyGeneralDataResponseFaro)response.ResponseBody;
                // Only the first entry of the supply information list is read. An empty list
                // throws here, not in the fallback.
                atsValue = generalData.Body.ListaInformacionSuministro[0].TotalBalance;
            }

            // The session is read again instead of using the fields GetData fills, so case
            // creation does not depend on GetData having run. With no stored session, this throws
            // before any request is sent.
            var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            // The codes below are fixed values sent with every case. The note joins ID number,
            // phone, balance and proposed date into one string. For example, balance "125000" and
            // date "2024-05-10" give "... Valor: 125000, Fecha propuesta: 2024-05-10".
            NewCaseBody body = new NewCaseBody
            {
                Nota = "ATS DIGITAL,  Cedula Contacto: " + session.userData.NumeroDocumentoIdentidad + ", Telefono contacto: " + session.userData.TelefonoPrincipal + ", Valor: " + atsValue + ", Fecha propuesta: " + view.GetNewDate(),
                Favorabilidad = "15",
                Email = session.userData.Email,
                Estado = "ESTA007",
                Direccion = view.GetAddress(),
                TipoAtencion = "TIP005",
                TipoRegistro = "01236000000On9HAAS",
                TipoSolicitud = "MOT015",
                NumeroSuministro = supply.CodigoSuministro,
                SolicitudSubTipo = "SUBMOT_390",
                Asunto = "ATS Canal Digital",
                TelefonoPrincipal = session.userData.TelefonoPrincipal,
                TelefonoSecundario = session.userData.TelefonoSecundario,
            };

            // No view check follows this await. The success branch reads only the response, and
            // the rejection call below uses view?. instead.
            var newRequestResponse = await BusinessBase<CaseBusinessFacade>.Instance.NewRequest(body);

            // Success is judged by StatusCode 0 here, while the other calls check Success. Any
            // other status goes to the rejection path.
            if (newRequestResponse.StatusCode == ResponseStatusCode.OK)
            {
                // The as cast yields null if ResponseBody has another type, and the next line then
                // throws when it reads Body.
                var responseBody = newRequestResponse.ResponseBody as NewRequestResponse;
                // This number is passed unchanged to CreateAts and, if the extension succeeds, to
                // the view's StoreCaseNumber.
                return responseBody.Body.NumeroCaso;
            }

            // Returning null makes OnClickedCreateAtsAsync skip CreateAts and go straight to
            // HideLoading.
            view?.SendToDissaprove();
            return null;
        }

        /// <summary>
        /// Returns true only for result codes "0", "000" and "ERR000". Every other code sends the
        /// view to the rejection path. A failed transport shows the generic error instead, and both
        /// cases return false.
        /// </summary>
        public async Task<bool> CreateAts(string caseNumber)
        {
            // The three view getters are evaluated before the await, so view must be non-null on
            // entry; OnClickedCreateAtsAsync checks this just before calling. The dates are read
            // again here, separately from the note built during case creation.
            var response = await BusinessBase<PaymentBusinessFacade>.Instance.CreateAts(view.GetSupplyNumber(), view.GetInitialDate(), view.GetNewDate(), caseNumber);
            if (view == null)
                return false;

            if (response.Success)
            {
                // A successful response is cast directly to CreateAtsResponse, and a different
                // body type throws InvalidCastException.
                var codigoResultado = ((CreateAtsResponse)response.ResponseBody).Body.CodigoResultado;
                // Matching is exact and case-sensitive. For example, "err000" or " 0" with a
                // leading space falls to default and counts as a rejection.
                switch (codigoResultado)
                {
                    // Each of the three accepted codes returns before any view call, which leaves
                    // storing the case number and navigation to the caller.
                    case "0":
                        return true;
                    case "000":
                        return true;
                    case "ERR000":
                        return true;
                    // The listed error codes and the default branch behave the same: each sends
                    // the view to rejection and breaks out, so the method ends at return false.
                    case "ERR001":
                        view.SendToDissaprove();
                        break;
                    case "ERR002":
                        view.SendToDissaprove();
                        break;
                    case "ERR003":
                        view.SendToDissaprove();
                        break;
                    default:
                        view.SendToDissaprove();
                        break;
                }
            }
            else if (response.StatusCode == -100)
            {
                // The delegate returns every code but its success ones as unsuccessful (StatusCode
                // -100, the code in Message): an answered refusal.
                view.SendToDissaprove();
            }
            else
            {
                // Reached when the response is neither successful nor StatusCode -100. The user
                // gets the generic error and is not sent to the rejection path.
                view.ShowError();
            }

            // Every branch that did not return true ends here, so false covers rejection, error
            // and unrecognised codes alike.
            return false;
        }

        /// <summary>
        /// Takes the trailing digits after ": " at the end of the date description. For example,
        /// "Plazo: 15" gives "15". Returns an empty string when the text does not end that way.
        /// </summary>
        string GetAtsValue()
        {
            // Reads the view directly, so it must be called while the view is still set.
            string values = view.GetNewDateDescription();
            // Without RegexOptions.Multiline, $ anchors at the end of the whole string or just
            // before a final newline. Digits that end an earlier line of a multi-line description
            // are not found.
            string pattern = @"\:\s([0-9]+)$";
            // Regex.Match throws ArgumentNullException if the description is null.
            Match m = Regex.Match(values, pattern);

            if (m.Success)
            {
                // Groups[1] holds only the digit run, without the colon or the space before it.
                return m.Groups[1].Value;
            }
            // For example, "Total: 1.500" does not match, because the dot breaks the digit run at
            // the end, so the empty string is returned.
            return "";
        }

        public void SendToResume()
        {
            // view is used without a check, so calling this after OnDestroy throws
            // NullReferenceException.
            view.SendToResume();
        }
        
        /// <summary>
        /// Builds the confirmation email from an inline HTML template and sends it to the email
        /// loaded by GetData. Every exception, including a null session, is written to the console
        /// and swallowed, so callers never see a failure.
        /// </summary>
        public async Task SendMail()
        {
            // The try covers the session read, the template building and the send. A failure in
            // any of them ends the method with no email sent.
            try
            {
                // Only Nombre is read from this session. The recipient address comes from the
                // email field that GetData fills, not from here.
                var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
                // Only the exact tokens @NewDatePay and @user are replaced; any other @ text in
                // the template stays as written. The date is read from the view here, so a
                // destroyed view throws inside the try and no email is sent. Because the date goes
                // in before the name, a name that contains the text @NewDatePay is kept literally.
                string html = @"<!DOCTYPE html>
                                <html xmlns='http://www.w3.org/1999/xhtml'>
                                <head>
                                    <meta http-equiv='Content-Type' content='text/html; charset=utf-8' />
                                    <meta http-equiv='Content-Type' content='text/html; charset=ISO-8859-1' />
                                    <meta name='viewport' content='width=device-width, initial-scale=1.0'/>
                                    <title>Solicitud de plazo de pago exitoso</title>
                                    <style type='text/css'>
                                        body{background:white;}td{font-family:Arial,Helvetica,sans-serif;font-size:12px;color:#4a4a4a}h1,h2,h3,h4,h5,h6{color:black;line-height:100%!important;margin:0 !important;line-height:100%}#outlook a{padding:0;color:#FD6600!important;text-decoration:none!important}body{width:100% !important;-webkit-text-size-adjust:100%;-ms-text-size-adjust:100%;margin:0;padding:0}span{font-size:15px;line-height:1.2;margin:0;padding:0}.ExternalClass{width:100%}.ExternalClass, .ExternalClass p, .ExternalClass span, .ExternalClass font, .ExternalClass td, .ExternalClass div{line-height:100%}#backgroundTable{width:600px!important;line-height:100%}img{outline:none;text-decoration:none;border:0 none;-ms-interpolation-mode:bicubic;line-height:100%}a img{border:0 none;vertical-align:middle;padding-right:0px;outline:none;text-decoration:none}p{margin:0px 0px!important;padding:5px}table{border-collapse:collapse;mso-table-lspace:0pt;mso-table-rspace:0pt;border-spacing:0}table td{border-collapse:collapse}table a{text-decoration:none!important}a,a:link{color:#FFF;text-decoration:none!important}.urlb{color:#FF0F64!important;text-decoration:none!important}.image_fix{display:inline-block!important}.footer{background-color:#fff;color:#4c4c4c;font-size:8px;padding:15px 35px;line-height:100%;text-align:center}.body{font-size:16px}p img{border:none;vertical-align:middle;padding-right:0px}.image_fix{display:block!important}.rrss{font-size:12px;font-weight:bold;padding:5px 0px}@media (min-width:0px) and (max-width:300px){.ajustwo{width:100%!important;display:block!important;margin:0 auto!important;padding:5px!important}}@media (min-width:0px) and (max-width:450px){.wrapper2{width:100% !important}.footer_img{width:90%!important;height:auto !important}}@media (min-width:0px) and (max-width:550px){#backgroundTable{width:100% !important}.wrapper{width:100% !important}.footer_res{width:33.33% !important}.textfoo{font-size:8px!important;font-weight:normal!important}.cxc{width:100%!important}}
                                    </style>
                                </head>
                                <body>
                                <table bgcolor='#FFFFFF' width='600' cellpadding='0' cellspacing='0' border='0' id='backgroundTable' align='center'>
                                    <tr>
                                        <td align='center' style='padding-left:25px; padding-right:25px; padding-top:10px; padding-bottom:10px; font-size: 10px' class='Wrapper'>
                                            <span style='font-size: 10px!important;'>Si no puedes ver este correo <a style='color: #FF0F64; text-decoration: none' href='https://www.energia-servicios.example/es.html' class='urlb'> haz clic aquí.</a></span>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td width='600' class='wrapper'>
                                            <img src='https://images.energia-servicios.example/lib/fe9213727c61027d75/m/6/7135f1aa-7f78-42c8-a82a-9d306d48cf03.png' alt='Solicitud de plazo para pago exitoso - QuavaTia' width='600' style='max-width: 600px' class='image_fix cxc'>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td style='font-size: 26px; padding: 25px' align='center'>
                                            Hola<span style='color: #ff0f64; font-size: 26px; font-weight: bold'> @user</span>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td style='color:#4c4c4c; font-size: 15px; padding: 0px 15%' align='center'>
                                            Tu solicitud para ampliar el plazo de pago de tu factura fue<br /><span style='color: #ff0f64; font-size: 18px; font-weight: bold'> generado con éxito.</span><br /><br />
                                            Recuerda que la nueva <strong>Fecha limite de pago</strong> es el:
                                        </td>
                                    </tr>
                                    <tr>
                                        <td align='center' style='padding: 25px'>
                                            <table width='270px' class='wrapper2'>
                                                <tr bgcolor='#41b9e6'>
                                                    <td style='color:#4c4c4c; font-size: 20px; color: #FFFFFF; padding: 25px' align='center'>
                                                        <strong>@NewDatePay</strong>
                                                    </td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td style='color:#4c4c4c; font-size: 15px; padding: 0px 15% 25px' align='center'>
                                            Ten en cuenta que se generarán intereses de mora hasta que se efectúe el pago.
                                        </td>
                                    </tr>
                                    <tr bgcolor='#EFEFEF'>
                                        <td align='center' style='padding: 25px 15%'>
                                            Si tienes alguna solicitud adicional, te presentamos nuestros canales digitales en los que puedes realizar tus tramites y/o consultas.<br />
                                            <br />
                                            <table width='300px' align='center' cellpadding='2' cellspacing='0' border='0' class='wrapper2'>
                                                <tr>
                                                    <td width='72' valign='top' align='center' class='ajustwo'>
                                                        <a href='https://www.energia-servicios.example/es/personas/servicio-al-cliente/horarios-centros-servicio.html' target='_blank'>
                                                            <img src='https://images.energia-servicios.example/lib/fe9213727c61027d75/m/6/d1773408-b7e2-4df9-975a-fc5e5c4618d6.png' width='72' style='max-width:72px' alt='web' class='image_fix cxc'>
                                                        </a>
                                                    </td>
                                                    <td width='72' valign='top' align='center' class='ajustwo'>
                                                        <a href='https://www.energia-servicios.example/es/personas/app.html' target='_blank'>
                                                            <img src='https://images.energia-servicios.example/lib/fe9213727c61027d75/m/6/4a9991ce-a83c-4919-bcbd-ebb7f4a9bea7.png' width='72' style='max-width: 72px' alt='app' class='image_fix cxc'>
                                                        </a>
                                                    </td>
                                                    <td width='92' valign='top' align='center' class='ajustwo'>
                                                        <a href='https://api.whatsapp.com/send?phone=570000000000' target='_blank'>
                                                            <img src='https://images.energia-servicios.example/lib/fe9213727c61027d75/m/6/315a9a3e-c1fe-46db-8e18-10d0e9c2112e.png' width='92' style='max-width: 92px' alt='Whatsapp' class='image_fix cxc'>
                                                        </a>
                                                    </td>
                                                    <td width='72' valign='top' align='center' class='ajustwo'>
                                                        <a href='https://webchat.chat-soporte.example/energia' target='_blank'>
                                                            <img src='https://images.energia-servicios.example/lib/fe9213727c61027d75/m/6/6df232f5-1730-4b9a-a95f-c7d79bac570b.png' width='72' style='max-width: 72px' alt='chat' class='image_fix cxc'>
                                                        </a>
                                                    </td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td style='font-size: 15px; padding: 25px 25px' align='center'>
                                            Cualquiera que sea tu energía,<br />
                                            hay una solución <strong style='color: #ff0f64'>QuavaTia</strong> para ti.
                                        </td>
                                    </tr>
                                    <tr>
                                        <td>
                                            <table cellpadding='0' cellspacing='0' border='0'>
                                                <tr>
                                                    <td width='240' class='footer_res'>
                                                        <table align='center' class='footer_img'>
                                                            <tr align='center'>
                                                                <td align='center' style='color:#333333;' class='textfoo'>
                                                                    <strong>Sigue @fennorioenergia en</strong>
                                                                </td>
                                                            </tr>
                                                            <tr>
                                                                <td height='7' class='hidden'></td>
                                                            </tr>
                                                            <tr>
                                                                <td>
                                                                    <table align='center'>
                                                                        <tr>
                                                                            <td>
                                                                                <a href='http://www.facebook.com/fennorioenergia' target='_blank'>
                                                                                    <img class='footer_img' src='http://assets.energia-servicios.example/2019/mails/junio/20190613_Notificacion-pago/images/logo_fb.png' width='36' alt='Facebook' />
                                                                                </a>
                                                                            </td>
                                                                            <td>
                                                                                <a href='http://twitter.com/fennorioenergia' target='_blank'>
                                                                                    <img class='footer_img' src='http://assets.energia-servicios.example/2019/mails/junio/20190613_Notificacion-pago/images/logo_tw.png' width='36' alt='twitter' />
                                                                                </a>
                                                                            </td>
                                                                            <td>
                                                                                <a href='https://www.youtube.com/FennorioEnergia' target='_blank'>
                                                                                    <img class='footer_img' src='http://assets.energia-servicios.example/2019/mails/junio/20190613_Notificacion-pago/images/logo_yt.png' width='36' alt='youtube' />
                                                                                </a>
                                                                            </td>
                                                                            <td>
                                                                                <a href='https://co.linkedin.com/company/fennorio-sa-esp' target='_blank'>
                                                                                    <img class='footer_img' src='http://assets.energia-servicios.example/2019/mails/junio/20190613_Notificacion-pago/images/logo_in.png' width='36' alt='linkedin' />
                                                                                </a>
                                                                            </td>
                                                                        </tr>
                                                                    </table>
                                                                </td>
                                                            </tr>
                                                        </table>
                                                    </td>
                                                    <td width='190' class='footer_res' align='center'>
                                                        <table>
                                                            <tr>
                                                                <td align='center'>
                                                                    <img class='footer_img' src='http://assets.energia-servicios.example/2019/mails/junio/20190613_Notificacion-pago/images/logo_wyp.png' width='163' alt='whats your power' />
                                                                </td>
                                                            </tr>
                                                        </table>
                                                    </td>
                                                    <td width='170' class='footer_res' align='center'>
                                                        <table>
                                                            <tr>
                                                                <td align='center'>
                                                                    <a href='https://www.energia-servicios.example' target='_blank'>
                                                                        <img class='footer_img' src='http://assets.energia-servicios.example/2019/mails/junio/20190613_Notificacion-pago/images/logo_evvanix-fennorio.png' width='130' alt='evvanix fennorio' />
                                                                    </a>
                                                                </td>
                                                            </tr>
                                                        </table>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td height='15'></td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                </table>
                            </body>
                            </html>
                            <custom name='opencounter' type='tracking'/>"
                    .Replace("@NewDatePay", view.GetNewDate());

                // Placeholders are replaced before decoding, so any entities in the user's name or
                // the date are decoded too.
                html = html.Replace("@user", session.userData.Nombre);
                // HtmlDecode turns entities in the template into plain characters before sending.
                html = WebUtility.HtmlDecode(html);

                // The attachment and copy lists are empty arrays, not null, so the message goes to
                // one address, the email from GetData. If GetData has not run, ToAddress is null.
                var request = new NotificationsEmailBodyRequest()
                {
                    Attachment = new NotificationEmailAttachmentRequest[] { },
                    BCCList = new NotificationEmailList[] { },
                    CCList = new NotificationEmailList[] { },
                    MailSubject = "QuavaTia - Servicio Online",
                    MailBody = html,
                    ToAddress = email,
                };

                // The two console lines bracket the send. A log that shows only the first means
                // the send call threw or never completed.
                Console.WriteLine("Antes de llamar facade de enviar correo");
                // The facade's result is not inspected. Only an exception counts as a failure
                // here, and the catch below swallows it.
                await BusinessBase<EmailBusinessFacade>.Instance.SendNotificationEmail(request);
                Console.WriteLine("Despues de llamar facade de enviar correo");
            }
            catch (Exception e)
            {
                // The exception is only written to the console. Nothing is rethrown or shown to
                // the user, so SendMail completes normally either way.
                Console.Write(e);
            }
        }
    }
}
