// Stand-in for Android.App.NotificationChannel (Mono.Android): a channel for the app's notifications.
namespace Android.App
{
    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, [Android.Runtime.GeneratedEnum] NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; set; }

        public NotificationImportance Importance { get; set; }

        public string Description { get; set; }
    }
}
