/*
 * Decides whether a failed service response should hand control to an SSL exception screen.
 * Callers register the current activity with SetActivity, then pass each response to
 * RetrieveResponse and stop their own flow when it returns true. The static startProcess flag
 * keeps the outcome of the latest call for IsRunningProcess.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Common.functions;
using Common.functions.Security;
using Data.services.Base;
using Data.services.Result;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.App.SSLExceptionManager
{
    public class SSLExceptionManagerCore
    {
        public static bool startProcess = false;
        private static Activity _activity;
        static ServiceResponse retrieveRespose;

        public static void SetActivity(Activity activity)
        {
            _activity = activity;
        }

        /// <summary>
        /// Returns false for a successful response or when validateKeysAND reports true. Otherwise
        /// it shows a GenericDialog with the response message in modal mode, or replaces the
        /// activity with the exception screen, and returns true.
        /// </summary>
        public static async Task<bool> RetrieveResponse( ServiceResponse response, bool modeModal = false)
        {
            // Reset first so an earlier takeover does not carry into this call's result.
            startProcess = false;
            retrieveRespose = response;
            if (response.Success)
            {
                return startProcess;
            }

            if (await SecurityHelper.validateKeysAND())
            {
                return startProcess;
            }

            if (modeModal)
            {
                GenericDialog dialog = new GenericDialog(_activity, response.Message);
                dialog.ShowDialog();
            }
            else
            {
                ShowExceptionManagerActivity();
            }

            startProcess = true;
            return startProcess;
        }

        public static bool IsRunningProcess()
        {
            return startProcess;
        }

        /// <summary>
        /// Finishes the registered activity and starts the exception screen, passing the
        /// remote-config message, a disabled chatbot flag and the package name.
        /// </summary>
        public static void ShowExceptionManagerActivity(string sslExceptionMessage = null)
        {
            var intent = new Intent(_activity, typeof(SSLExceptionManagerActivity));
            intent.PutExtra("MESSAGE_DESCRIPTION", SSLRemoteConfigValues.Instance.SSLExceptionMessage);
            intent.PutExtra("CHATBOT_ENABLE", false);
            intent.PutExtra("ACTIVITY_NAME", _activity.PackageName);
            _activity.Finish();
            _activity.StartActivity(intent);
        }
    }
}
