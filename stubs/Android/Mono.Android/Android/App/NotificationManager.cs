// Stand-in for Android.App.NotificationManager (Mono.Android): the device's notification service; it
// keeps the app's channels (the stand-in device receives no pushes).
using System.Collections.Generic;

namespace Android.App
{
    public class NotificationManager : Java.Lang.Object
    {
        readonly List<NotificationChannel> channels = new List<NotificationChannel>();

        internal NotificationManager()
        {
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            channels.RemoveAll(c => c.Id == channel.Id);
            channels.Add(channel);
        }
    }
}
