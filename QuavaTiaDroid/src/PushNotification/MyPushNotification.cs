using Android.App;
using Android.Content;
using Android.OS;

namespace QuavaTia.Droid.PushNotification
{
    /// <summary>
    /// Push notification set-up. From Android O on, a notification only shows through a channel,
    /// so the channel is created at launch.
    /// </summary>
    public class MyPushNotification
    {
        public const string CHANNEL_ID = "notificaciones_generales";

        private static MyPushNotification intance;

        public static MyPushNotification Intance
        {
            get
            {
                if (intance == null)
                {
                    intance = new MyPushNotification();
                }
                return intance;
            }
        }

        /// <summary>
        /// Creating a channel that already exists changes nothing, so this runs on every launch.
        /// </summary>
        public void CreateNotificationChannel(Context context)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            var channel = new NotificationChannel(CHANNEL_ID, "Notificaciones", NotificationImportance.Default)
            {
                Description = "Avisos sobre tus suministros, facturas y solicitudes"
            };
            var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
