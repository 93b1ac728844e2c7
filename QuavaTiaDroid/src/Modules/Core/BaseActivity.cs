/*
 * Abstract AppCompat activity base. On creation it gives the activity to SSLExceptionManagerCore
 * and starts Adobe analytics and its lifecycle tracking, and on pause it signals the end of that
 * lifecycle. A back press pops the support fragment back stack before it falls back to the default
 * behaviour. Two helpers forward screen and event analytics to AnalyticsAndroid. Subclasses report
 * a layout id through ProvideLayoutId.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Content.Res;
using AndroidX.AppCompat.App;
using Android.OS;
using QuavaTia.Droid.App.Consts;
using QuavaTia.Droid.Modules.General.Maintenance;
using AndroidX.Fragment.App;
using Android.Views;
using QuavaTia.Droid.Modules.Utils;
using QuavaTia.Droid.Modules.Components.Dialogs;
using Android.Util;
using Android.Graphics.Drawables;
using Autofac;
using QuavaTia.Droid.App.AdobeAnalytics;
using Com.Adobe.Marketing.Mobile;
using AndroidX.Core.Content;
using Android.Webkit;
using Android.Views.InputMethods;
using QuavaTia.Droid.Modules.Analytics;
using QuavaTia.Droid.App.SSLExceptionManager;

namespace QuavaTia.Droid.Modules.Core
{
    [Activity(Label = "BaseActivity")]
    public abstract class BaseActivity : AppCompatActivity
    {
        /// <summary>
        /// Layout resource id for the subclass; nothing in this class calls it.
        /// </summary>
        public abstract int ProvideLayoutId();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs right after base.OnCreate, so the manager holds this activity before the
            // analytics setup below runs.
            SSLExceptionManagerCore.SetActivity(this);

            // Only InvalidInitException is caught; it is logged under the MainActivity tag and
            // creation carries on, while any other exception propagates.
            try
            {
                AdobeHelper.InitAdobeAnalytic(Application);
                // true with the Application marks lifecycle start; OnPause makes the matching call
                // with false and null.
                AdobeHelper.LifeCycleOnInit(true, Application);

                var builder = new ContainerBuilder();
                builder.Register(c => new AdobeAnalyticsService());

                builder.RegisterType<AdobeAnalyticsService>();
                builder.RegisterInstance(new AdobeAnalyticsService());

                builder.Build();
            }
            catch (InvalidInitException ex)
            {
                Android.Util.Log.Error("MainActivity::onCreate()->", ex.Message);
            }

        }

        public override void OnBackPressed()
        {
            // Each back press pops one fragment entry immediately while any remain, e.g. 2 entries
            // become 1 and the activity stays; only at 0 does the default handling run.
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStackImmediate();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void SendAnalyticsScreen(Activity activity, string screenName)
        {
            AnalyticsAndroid.SendScreen(activity, screenName);
        }

        public void SendAnalyticsEvent(string eventId, string paramName, string value)
        {
            AnalyticsAndroid.SendEvent(eventId, paramName, value);
        }

        protected override void OnPause()
        {
            base.OnPause();
            AdobeHelper.LifeCycleOnInit(false, null);
        }
    }
}
