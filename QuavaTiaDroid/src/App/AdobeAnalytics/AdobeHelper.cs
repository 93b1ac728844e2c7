/*
 * Builds Adobe Mobile SDK (ACPCore) analytics payloads for an Android Xamarin app and sends them
 * as tracked states or actions. InitAdobeAnalytic must run first: it registers the SDK extensions
 * and starts the core, and a nested callback then configures the environment's app ID. Each Track
 * method fills a string-to-string dictionary with page levels, user data read from the first Realm
 * AccountInfo or UserSession record, and process step fields, then passes it to TrackState or
 * TrackAction. Two static fields carry a "processEngagement" value from an earlier step method to
 * later ones in the same flow, so call order affects what later reports send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Com.Adobe.Marketing.Mobile;
using Common.functions;
using Data.models.Response.User.Retrieve;
using Data.models.Session;

namespace QuavaTia.Droid.App.AdobeAnalytics
{
    /// <summary>
    /// Static holder with no instance state other than the two engagement fields below. Every
    /// report is sent at the moment it is built. Methods that wrap their body in try/catch log
    /// failures through WriteEx and return normally. The step-specific methods have no catch, so an
    /// exception from Realm or a duplicate Add reaches their caller.
    /// </summary>
    public static class AdobeHelper
    {
        /// <summary>
        /// Set by TrackEbillingUpdateStep1 and TrackEbillingActivationStep1, and read only by
        /// TrackEbillingActivationStepOK_KO. It holds whichever of those two ran last, so an update
        /// step1 followed by an activation result sends the update's engagement value.
        /// </summary>
        private static string PROCESS_ENGAGEMENT_VAL = "";
        /// <summary>
        /// Set by TrackImplementationPaymentStep and read by the private-zone step3, clickPagar, OK
        /// and KO reports. Until a payment step has run it keeps its initial empty value.
        /// </summary>
        public static string PROCESS_ENGAGEMENT_FOR_STEP = "";
        /// <summary>
        /// The order matters: the log level, wrapper type and Application must be set, and the
        /// extensions registered, before ACPCore.Start. Exceptions are logged, not rethrown, so a
        /// failed init leaves the app running without analytics.
        /// </summary>
        public static void InitAdobeAnalytic(Android.App.Application app)
        {
            try
            {
                if (!Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.IsProductionEnvioment())
                {
                    // Verbose SDK logging is enabled in every environment except production, as
                    // judged by the business layer's production check.
                    ACPCore.LogLevel = LoggingMode.Verbose;
                }

                ACPCore.SetWrapperType(WrapperType.Xamarin);
                ACPCore.Application = app;
                ACPIdentity.RegisterExtension();
                ACPSignal.RegisterExtension();
                ACPUserProfile.RegisterExtension();
                ACPLifecycle.RegisterExtension();
                ACPAnalytics.RegisterExtension();
                // The same callback instance goes to both GetTrackingIdentifier and Start.
                // Whichever of them invokes it runs ConfigureWithAppID for the current
                // environment.
                var callback = new CoreStartCompletionCallback();
                ACPAnalytics.GetTrackingIdentifier(callback);
                ACPCore.SetPrivacyStatus(MobilePrivacyStatus.OptIn);
                ACPCore.Start(callback);
                System.Console.WriteLine("ACPAnalytics version is " + Com.Adobe.Marketing.Mobile.ACPAnalytics.ExtensionVersion());
                // This prints after Start returns, which does not mean the completion callback has
                // already run.
                System.Console.WriteLine("ACPCore start begin");
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod()?.Name);
            }
        }
        /// <summary>
        /// Sends an empty state name and puts the page identity in page_name and page_section. The
        /// base keys come first, then the login keys, then the two page keys. If any of these keys
        /// already existed, Add would throw and the catch would drop the report.
        /// </summary>
        public static void TrackScreen(string pageData, string sectionData, bool isPrivateUser)
        {
            try
            {
                Dictionary<string, string> adobeData = GetBaseAdobeData();
                FillAdobeData(ref adobeData);

                adobeData.Add("page_name", pageData);
                adobeData.Add("page_section", sectionData);

                ACPCore.TrackState("", adobeData);
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod()?.Name);
            }
        }
        /// <summary>
        /// Same common payload as TrackScreen, sent as an action whose name is the given eventName.
        /// </summary>
        public static void TrackEvent(bool isPrivateUser, string eventName)
        {
            try
            {
                Dictionary<string, string> adobeData = GetBaseAdobeData();
                FillAdobeData(ref adobeData);
                ACPCore.TrackAction(eventName, adobeData);
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod()?.Name);
            }
        }
        public static void TrackLogin()
        {
            try
            {
                Dictionary<string, string> adobeData = GetBaseAdobeData();
                FillAdobeData(ref adobeData);
                // GetLogintype throws ArgumentOutOfRangeException for a social provider it does
                // not map. The catch below then swallows it, so no login action is sent for that
                // user.
                adobeData.Add("login_type", GetLogintype());
                ACPCore.TrackAction("login", adobeData);
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod()?.Name);
            }
        }
        /// <summary>
        /// Unlike the other login report, this starts from an empty dictionary with no base keys.
        /// Example: Event "loginKO" with code "401" first adds errorCode and errorMessage, then the
        /// shared login fields. Any other Event value carries no error keys.
        /// </summary>
        public static void TarckActionGeneralLogin(bool isPrivateUser, string Event, string codeError, string messages, string loginNature)
        {
            try
            {
                Dictionary<string, string> adobeData = new Dictionary<string, string>();
                if (Event == "loginKO")
                {
                    adobeData.Add("errorCode", codeError);
                    adobeData.Add("errorMessage", messages);
                }

                // If this fill throws part way, its own catch keeps the keys added so far, and the
                // partial payload is still tracked below.
                FillAdobeDataGeneralLogin(ref adobeData, isPrivateUser, loginNature, Event);
                ACPCore.TrackAction(Event, adobeData);
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Adds to the caller's dictionary. The login status decides how many keys are added: only
        /// user_login_status when the user is not logged, or three keys when logged in. It depends
        /// on GetLogginStatus returning exactly "logged in".
        /// </summary>
        public static void FillAdobeData(ref Dictionary<string, string> adobeData)
        {
            try
            {
                string logginStatus = GetLogginStatus();
                adobeData.Add("user_login_status", logginStatus);
                if (logginStatus != "logged in")
                {
                    return;
                }
                adobeData.Add("user_id", GetUserId());
                adobeData.Add("user_type", GetUserType());
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod()?.Name);
            }
        }
        /// <summary>
        /// Both branches add userType and userUniqueID, so these keys are always present after a
        /// normal run. If GetLogintype throws, only the first five keys remain, because the catch
        /// stops the fill.
        /// </summary>
        public static void FillAdobeDataGeneralLogin(ref Dictionary<string, string> adobeData, bool isPrivateUser, string loginNature, string Event)
        {
            try
            {
                adobeData.Add("digitalProperty", "app");
                adobeData.Add("server", "app");
                adobeData.Add("processType", "transactional");
                adobeData.Add("loginNature", loginNature);
                adobeData.Add("processName", "login");
                adobeData.Add("loginType", GetLogintype());
                string logginStatus = GetLogginStatus();
                // For a logged-in user, userType comes from the business EvvanixID check and
                // userUniqueID from the account's evvanixId.
                if (logginStatus == "logged in")
                {
                    adobeData.Add("userType", GetUserType());
                    adobeData.Add("userUniqueID", GetEvvanixId());
                }
                else
                {
                    adobeData.Add("userUniqueID", string.Empty);
                    adobeData.Add("userType", string.Empty);
                }
                // The indexer overwrites the existing key; a second Add would throw. Example: a
                // logged-out user with Event "loginOK" ends with userUniqueID "" and userType
                // "private".
                if (Event == "loginOK")
                {
                    adobeData["userType"] = "private";
                }
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Sends the first step of the ebilling update flow as a state. It also saves the given
        /// engagement value in PROCESS_ENGAGEMENT_VAL for the activation result report.
        /// </summary>
        public static void TrackEbillingUpdateStep1(bool isPrivateUser, string Event, string PROCESS_ENGAGEMENT)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "mi evvanix");
            data.Add("level2", "ebilling update");
            data.Add("level3", "step1");
            data.Add("copyPageName", "app:co:mi evvanix:ebilling update:step1");
            data.Add("userStatus", "logged");
            data.Add("userCRM", GetUserId());
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "ebilling update");
            data.Add("processVersion", "");
            data.Add("processStepName", "step1");
            data.Add("processStepNumber", "1");
            data.Add("processEngagement", PROCESS_ENGAGEMENT);
            PROCESS_ENGAGEMENT_VAL = PROCESS_ENGAGEMENT;
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Reads processEngagement from the Intent extra, not from PROCESS_ENGAGEMENT_VAL. Where
        /// the extra is absent, GetStringExtra returns null and that null is sent as the value.
        /// </summary>
        public static void TrackEbillingUpdateStepOK_KO(bool isPrivateUser, string Event, Intent intent, string code, string msj)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "mi evvanix");
            data.Add("level2", "ebilling update");
            data.Add("userStatus", "logged");
            data.Add("userCRM", GetUserId());
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "ebilling update");
            data.Add("processVersion", "");
            var PROCESS_ENGAGEMENT = intent.GetStringExtra("PROCESS_ENGAGEMENT");
            data.Add("processEngagement", PROCESS_ENGAGEMENT);

            // The KO branch needs both code and msj to be non-null and non-empty. Example: code
            // "500" with msj "" falls through to stepOK, and no reasonKO or codeKO keys are sent.
            if (code != null && code != "" && msj != null && msj != "")
            {
                data.Add("level3", "stepKO");
                data.Add("copyPageName", "app:co:mi evvanix:ebilling update:stepKO");
                data.Add("processStepName", "stepKO");
                data.Add("processStepNumber", "KO");
                data.Add("reasonKO", msj);
                data.Add("codeKO", code);
            }
            else
            {
                data.Add("level3", "stepOK");
                data.Add("copyPageName", "app:co:mi evvanix:ebilling update:stepOK");
                data.Add("processStepName", "stepOK");
                data.Add("processStepNumber", "OK");
            }
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Mirrors the update step1 for the activation flow and overwrites the same shared
        /// PROCESS_ENGAGEMENT_VAL field.
        /// </summary>
        public static void TrackEbillingActivationStep1(bool isPrivateUser, string Event, string PROCESS_ENGAGEMENT)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "mi evvanix");
            data.Add("level2", "ebilling activation");
            data.Add("level3", "step1");
            data.Add("copyPageName", "app:co:mi evvanix:ebilling activation:step1");
            data.Add("userStatus", "logged");
            data.Add("userCRM", GetUserId());
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "ebilling activation");
            data.Add("processVersion", "");
            data.Add("processStepName", "step1");
            data.Add("processStepNumber", "1");
            data.Add("processEngagement", PROCESS_ENGAGEMENT);
            PROCESS_ENGAGEMENT_VAL = PROCESS_ENGAGEMENT;
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// processEngagement here is the last value stored by either Step1 method. If neither has
        /// run, it is the initial empty value.
        /// </summary>
        public static void TrackEbillingActivationStepOK_KO(bool isPrivateUser, string Event, string code, string msj)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "mi evvanix");
            data.Add("level2", "ebilling activation");
            data.Add("userStatus", "logged");
            data.Add("userCRM", GetUserId());
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "ebilling activation");
            data.Add("processVersion", "");
            data.Add("processEngagement", PROCESS_ENGAGEMENT_VAL);

            // Same KO rule as the update result: a code and a message must both be non-empty, or
            // the result is reported as stepOK.
            if (code != null && code != "" && msj != null && msj != "")
            {
                data.Add("level3", "stepKO");
                data.Add("copyPageName", "app:co:mi evvanix:ebilling activation:stepKO");
                data.Add("processStepName", "stepKO");
                data.Add("processStepNumber", "KO");
                data.Add("reasonKO", msj);
                data.Add("codeKO", code);
            }
            else
            {
                data.Add("level3", "stepOK");
                data.Add("copyPageName", "app:co:mi evvanix:ebilling activation:stepOK");
                data.Add("processStepName", "stepOK");
                data.Add("processStepNumber", "OK");
            }
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Handles only "step1" and "step2". Any other step value still sends the common keys, but
        /// with no level3, copyPageName, step keys or processEngagement.
        /// </summary>
        public static void TrackImplementationPaymentStep(bool isPrivateUser, string Event, string step, Intent intent)
        {
            string _PROCESS_ENGAGEMENT = intent.GetStringExtra("PROCESS_ENGAGEMENT");

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "payment");
            data.Add("level2", "payment");
            data.Add("userStatus", "logged");
            data.Add("userUniqueID", GetEvvanixId());
            // userCRM here is the personal ID, while most other reports use the account's
            // evvanixId for this key.
            data.Add("userCRM", GetPersonalID());

            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            if (step == "step1")
            {
                data.Add("level3", "step1");
                data.Add("copyPageName", "app:co:payment:payment:step1");
                data.Add("processStepName", "step1");
                data.Add("processStepNumber", "1");
                data.Add("processEngagement", _PROCESS_ENGAGEMENT);
            }
            else if(step == "step2")
            {
                data.Add("level3", step);
                data.Add("copyPageName", "app:co:payment:payment:step2");
                data.Add("processStepName", "step2");
                data.Add("processStepNumber", "2");
                data.Add("processEngagement", _PROCESS_ENGAGEMENT);
            }
            // Stored for every step value, including unmatched ones. The later private-zone step3,
            // clickPagar, OK and KO reports read it from here.
            PROCESS_ENGAGEMENT_FOR_STEP = _PROCESS_ENGAGEMENT;
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Reports step 3 as a state. Its processEngagement relies on
        /// TrackImplementationPaymentStep having stored a value earlier in the flow.
        /// </summary>
        public static void TrackPaymentPrivateZoneStep3(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();

            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "payment");
            data.Add("level2", "payment");
            data.Add("level3", "step3");
            data.Add("copyPageName", "app:co:payment:payment:step3");

            data.Add("userStatus", "logged");
            data.Add("userCRM", GetUserId());
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "step3");
            data.Add("processStepNumber", "3");
            data.Add("processEngagement", PROCESS_ENGAGEMENT_FOR_STEP);

            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Sent as an action with actionName "clickPagar" rather than as a state. The step name and
        /// number are empty because this click is not a numbered step.
        /// </summary>
        public static void TrackPaymentPrivateZoneClickPagar(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();

            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "payment");
            data.Add("level2", "payment");
            data.Add("level3", "");
            data.Add("copyPageName", "app:co:payment:payment");

            data.Add("userStatus", "logged");
            data.Add("userCRM", GetUserId());
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "");
            data.Add("processStepNumber", "");
            data.Add("actionName", "clickPagar");
            data.Add("processEngagement", PROCESS_ENGAGEMENT_FOR_STEP);

            ACPCore.TrackAction(Event, data);
        }

        /// <summary>
        /// Always reports the stepOK keys, as an action. Like the step1/step2 report, it fills
        /// userCRM from the personal ID rather than from GetUserId.
        /// </summary>
        public static void TrackPaymentStep_OK_KO(bool isPrivateUser, string Event, string code = "", string msg = "")
        {
            Dictionary<string, string> data = new Dictionary<string, string>();

            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "payment");
            data.Add("level2", "payment");
            data.Add("level3", "stepOK");
            data.Add("copyPageName", "app:co:payment:payment:stepOK");

            data.Add("userStatus", "logged");
            data.Add("userUniqueID", GetEvvanixId());
            data.Add("userCRM", GetPersonalID());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "stepOK");
            data.Add("processStepNumber", "OK");
            data.Add("processEngagement", PROCESS_ENGAGEMENT_FOR_STEP);
            ACPCore.TrackAction(Event, data);
        }

        /// <summary>
        /// The collection initializer calls Add for each pair, so a repeated key would throw here.
        /// reasonKO and codeKO are the fixed values from GetReasonKo and GetCodeKo.
        /// </summary>
        public static void TrackPaymentPrivateZoneStepKO(bool isPrivateUser, string Event, string code = "", string msg = "")
        {
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"server", "app"},
                {"digitalProperty", "app"},
                {"language", "es"},
                {"level1", "payment"},
                {"level2", "payment"},
                {"level3", "stepKO"},
                {"copyPageName", "app:co:payment:payment:stepKO"},
                {"userStatus", "logged"},
                {"userCRM", GetUserId()},
                {"userUniqueID", GetEvvanixId()},
                {"userType", ""},
                {"processType", "transactional"},
                {"processSubType", ""},
                {"processName", "payment"},
                {"processVersion", ""},
                {"processStepName", "stepKO"},
                {"processStepNumber", "KO"},
                {"reasonKO", GetReasonKo()},
                {"codeKO", GetCodeKo()},
                {"processEngagement", PROCESS_ENGAGEMENT_FOR_STEP},
            };
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// The public-zone reports use server "app-prelogin area" and userStatus "not logged", and
        /// have no userUniqueID key. userCRM is still read from GetUserId, so a stored account's
        /// evvanixId is sent if one exists.
        /// </summary>
        public static void TrackPaymentPublicZoneClickRealizarPago(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "");
            data.Add("level3", "");
            data.Add("copyPageName", "app:co:prelogin-home");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            // This click is labelled "engage-step" with an empty step number. The following public
            // steps use the fixed engagement "prelogin-button".
            data.Add("processStepName", "engage-step");
            data.Add("processStepNumber", "");
            data.Add("actionName", "clickRealizarPago");
            ACPCore.TrackAction(Event, data);
        }

        /// <summary>
        /// Public payment step 1. It differs from steps 2 and 3 only in level3, copyPageName and
        /// the step name and number.
        /// </summary>
        public static void TrackPaymentPublicZoneStep1(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "payment");
            data.Add("level3", "step1");
            data.Add("copyPageName", "app:co:prelogin-home:payment:step1");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "step1");
            data.Add("processStepNumber", "1");
            data.Add("processEngagement", "prelogin-button");
            ACPCore.TrackState(Event, data);
        }

        public static void TrackPaymentPublicZoneStep2(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "payment");
            data.Add("level3", "step2");
            data.Add("copyPageName", "app:co:prelogin-home:payment:step2");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "step2");
            data.Add("processStepNumber", "2");
            data.Add("processEngagement", "prelogin-button");
            ACPCore.TrackState(Event, data);
        }
        public static void TrackPaymentPublicZoneStep3(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "payment");
            data.Add("level3", "step3");
            data.Add("copyPageName", "app:co:prelogin-home:payment:step3");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "step3");
            data.Add("processStepNumber", "3");
            data.Add("processEngagement", "prelogin-button");
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Public counterpart of the private clickPagar action, with an empty level3 and no
        /// processEngagement key.
        /// </summary>
        public static void TrackPaymentPublicZoneClickPagar(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "payment");
            data.Add("level3", "");
            data.Add("copyPageName", "app:co:prelogin-home:payment");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "");
            data.Add("processStepNumber", "");
            data.Add("actionName", "clickPagar");
            ACPCore.TrackAction(Event, data);
        }

        public static void TrackPaymentPublicZoneStepOK(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "payment");
            data.Add("level3", "stepOK");
            data.Add("copyPageName", "app:co:prelogin-home:payment:stepOK");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "stepOK");
            data.Add("processStepNumber", "OK");
            data.Add("processEngagement", "prelogin-button");
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// Uses the same fixed reason and code helpers as the private-zone KO report.
        /// </summary>
        public static void TrackPaymentPublicZoneStepKO(bool isPrivateUser, string Event)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app-prelogin area");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "payment");
            data.Add("level3", "stepKO");
            data.Add("copyPageName", "app:co:prelogin-home:payment:stepKO");
            data.Add("userStatus", "not logged");
            data.Add("userCRM", GetUserId());
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "payment");
            data.Add("processVersion", "");
            data.Add("processStepName", "stepKO");
            data.Add("processStepNumber", "KO");
            data.Add("reasonKO", GetReasonKo());
            data.Add("codeKO", GetCodeKo());
            data.Add("processEngagement", "prelogin-button");
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// copyPageName is built by appending level3. Example: level3 "step1" gives
        /// "app:co:selfreading:selfreading:step1". Unlike most reports here, this payload has no
        /// digitalProperty or processSubType key.
        /// </summary>
        public static void TrackSelfReading(bool isPrivateUser, string Event, string level3, string processStepName, string processStepNumber) {
            var crm = GetUserId();
            var evvanixId = GetEvvanixId();

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("language", "es");
            data.Add("level1", "selfreading");
            data.Add("level2", "selfreading");
            data.Add("level3", level3);
            data.Add("copyPageName", "app:co:selfreading:selfreading:" + level3);

            data.Add("userStatus", "logged");
            data.Add("userCRM", crm);
            data.Add("userUniqueID", evvanixId);
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processName", "selfreading");
            data.Add("processVersion", "");
            data.Add("processStepName", processStepName);
            data.Add("processStepNumber", processStepNumber);
            data.Add("processEngagement", "home-banner");
            ACPCore.TrackState(Event, data);
        }

        /// <summary>
        /// isStepOk alone selects OK or KO for level3, copyPageName, the step name and the step
        /// number. reasonKO and codeKO are added in both cases, so an OK report carries whatever
        /// the caller passed. selfreadingType comes from DataManager.AdobeSelfReadingTypeAnd.
        /// </summary>
        public static void TrackSelfReadingStepOk_Ko(bool isPrivateUser, string Event, bool isStepOk, string reasonKO, string codeKO)
        {
            var crm = GetUserId();
            var evvanixId = GetEvvanixId();

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("language", "es");
            data.Add("level1", "selfreading");
            data.Add("level2", "selfreading");
            data.Add("level3", isStepOk? "stepOK" : "stepKO");
            data.Add("copyPageName", "app:co:selfreading:selfreading:"+ (isStepOk ? "stepOK" : "stepKO"));

            data.Add("userStatus", "logged");
            data.Add("userCRM", crm);
            data.Add("userUniqueID", evvanixId);
            data.Add("userType", "");
            data.Add("processType", "transactional");
            data.Add("processSubType", "");
            data.Add("processName", "selfreading");
            data.Add("processVersion", "");
            data.Add("processStepName", isStepOk? "stepOK" : "stepKO");
            data.Add("processStepNumber", isStepOk? "OK": "KO");
            data.Add("processEngagement", "home-banner");
            data.Add("reasonKO", reasonKO);
            data.Add("codeKO", codeKO);
            data.Add("selfreadingType", DataManager.AdobeSelfReadingTypeAnd);
            ACPCore.TrackState(Event, data);
        }
        /// <summary>
        /// Sent as an action with processType "informative". actionName is downloadbillOK or
        /// downloadbillKO, and reasonKO and codeKO are added only on KO, defaulting to empty
        /// strings.
        /// </summary>
        public static void TrackBillDownloadStepOk_Ko(bool isPrivateUser, string Event, bool isStepOk, string PROCESS_ENGAGEMENT, string reasonKO = "", string codeKO = "")
        {
            var crm = GetUserId();
            var evvanixId = GetEvvanixId();
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("server", "app");
            data.Add("digitalProperty", "app");
            data.Add("language", "es");
            data.Add("level1", "bill download");
            data.Add("level2", "bill download");
            data.Add("level3", isStepOk ? "stepOK" : "stepKO");
            data.Add("copyPageName", "app:co:bill download:bill download:" + (isStepOk ? "stepOK" : "stepKO"));
            data.Add("userStatus", "logged");
            data.Add("userCRM", crm);
            data.Add("userUniqueID", evvanixId);
            data.Add("userType", "");
            data.Add("processType", "informative");
            data.Add("processSubType", "");
            data.Add("processName", "bill download");
            data.Add("processVersion", "");
            data.Add("processStepName", isStepOk ? "stepOK" : "stepKO");
            data.Add("processStepNumber", isStepOk ? "OK" : "KO");
            data.Add("processEngagement", PROCESS_ENGAGEMENT);
            if (isStepOk)
            {
                data.Add("actionName", "downloadbillOK");
            }
            else
            {
                data.Add("actionName", "downloadbillKO");
                data.Add("reasonKO", reasonKO);
                data.Add("codeKO", codeKO);
            }
            ACPCore.TrackAction(Event, data);
        }

        /// <summary>
        /// Returns the five common keys used by TrackScreen, TrackEvent and TrackLogin. If one
        /// lookup throws, the dictionary is returned with the keys added before the failure.
        /// </summary>
        private static Dictionary<string, string> GetBaseAdobeData()
        {
            Dictionary<string, string> adobeData = new Dictionary<string, string>();
            try
            {
                adobeData.Add("page_lang", "es");
                adobeData.Add("layout", "mobile");
                adobeData.Add("country_state", "colombia");
                // The environment label comes from AdobeProperties for the business layer's
                // production flag.
                adobeData.Add("app_enviroment", AdobeProperties.EnviromentsTypes.getEnviromentType(Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.IsProductionEnvioment()));
                adobeData.Add("app_version", GetAppVersion());
            }
            catch (Exception ex)
            {
                WriteEx(ex, MethodBase.GetCurrentMethod()?.Name);
            }
            return adobeData;
        }
        /// <summary>
        /// A non-blank social provider takes precedence over the username. Only "google",
        /// "facebook" and "apple_eeco" are mapped; any other provider throws
        /// ArgumentOutOfRangeException, which the calling method's catch must handle.
        /// </summary>
        private static string GetLogintype()
        {
            var provider = DataManager.socialProvider;
            var userName = GetUsername();

            if (!string.IsNullOrWhiteSpace(provider))
            {
                string eValue;
                switch (provider)
                {
                    case "google":
                        eValue = "google";
                        break;
                    case "facebook":
                        eValue = "facebook";
                        break;
                    case "apple_eeco":
                        eValue = "apple";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                return eValue;
            }
            // A username containing '@' is reported as "email" and any other non-empty username as
            // "cell". With neither a provider nor a username, the result is empty.
            if (!string.IsNullOrEmpty(userName))
            {
                return userName.Contains("@")
                    ? "email"
                    : "cell";
            }
            return string.Empty;
        }
        private static string GetAppVersion()
        {
            return Xamarin.Essentials.VersionTracking.CurrentVersion;
        }
        private static string GetReasonKo()
        {
            var reasonKo = "Failed Transaction";
            return reasonKo;
        }
        private static string GetCodeKo()
        {
            var reasonKo = "-100";
            return reasonKo;
        }
        /// <summary>
        /// Returns an empty string when no AccountInfo record exists or its evvanixId is null.
        /// </summary>
        private static string GetUserId()
        {
            // This reads evvanixId, the same field GetEvvanixId returns, so userCRM and
            // userUniqueID carry the same value wherever both come from these helpers.
            var user = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            return user?.evvanixId ?? string.Empty;
        }
        /// <summary>
        /// Reads the first stored UserSession. It is used only to tell email logins from phone
        /// logins.
        /// </summary>
        private static string GetUsername()
        {
            var user = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            return user?.Username ?? string.Empty;
        }
        /// <summary>
        /// Falls back to an empty string when there is no account or its personalId is null.
        /// </summary>
        private static string GetPersonalID()
        {
            var user = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            if (user != null) return user?.personalId ?? string.Empty;
            else return string.Empty;
        }
        private static string GetEvvanixId()
        {
            var user = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            return user?.evvanixId ?? string.Empty;
        }
        /// <summary>
        /// Logged-in status means only that a stored account has a non-blank evvanixId.
        /// FillAdobeData and FillAdobeDataGeneralLogin compare against the exact text "logged in",
        /// so renaming it changes their branches.
        /// </summary>
        private static string GetLogginStatus()
        {
            return string.IsNullOrWhiteSpace(GetUserId()) ? "not logged" : "logged in";
        }
        /// <summary>
        /// The user is "private" when the business EvvanixID is non-empty, and "business"
        /// otherwise.
        /// </summary>
        private static string GetUserType()
        {
            var isPrivate = Bussiness.Properties.BusinessConstants.EvvanixID() != string.Empty;
            return !isPrivate ? "business" : "private";
        }
        /// <summary>
        /// Writes the method name, message and stack trace to the console. Only the first level of
        /// InnerException is printed; deeper causes are not.
        /// </summary>
        private static void WriteEx(Exception ex, string methodName)
        {
            System.Console.WriteLine("[ERROR IN " + methodName + "] " + ex.Message + " " + ex.StackTrace);
            if (ex.InnerException != null)
                System.Console.WriteLine("[ERROR IN " + methodName + "] " + ex.InnerException.Message + " " + ex.InnerException.StackTrace);
        }

        /// <summary>
        /// An Application passed here replaces the one set at init. true calls LifecycleStart with
        /// no extra context data, and false calls LifecyclePause.
        /// </summary>
        public static void LifeCycleOnInit(bool status, Android.App.Application app = null)
        {
            if (app != null)
                ACPCore.Application = app;

            if (status)
                ACPCore.LifecycleStart(null);
            else
                ACPCore.LifecyclePause();
        }

        /// <summary>
        /// Derives from Java.Lang.Object so the Java side of the SDK can call it through
        /// IAdobeCallback. Call ignores its argument, configures the app ID for the current
        /// environment, and logs PROD or DEV using the same production check.
        /// </summary>
        class CoreStartCompletionCallback : Java.Lang.Object, IAdobeCallback
        {
            public void Call(Java.Lang.Object callback)
            {
                ACPCore.ConfigureWithAppID(AdobeProperties.getEnviromentID(Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.IsProductionEnvioment()));
                System.Console.WriteLine("ACPCore Configured OK, Environment: " + (Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.IsProductionEnvioment() ? "PROD" : "DEV"));
            }
        }
    }
}
