// Stand-in for Android.Content.Intent (Mono.Android): what to start (an activity type of the app, or
// an action for another app), with its extras and flags.
using System;
using Android.Content.PM;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The context is ignored here and only the type is kept, whereas Android takes the package
        /// name from the context as well.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(Intent o)
        {
            Action = o.Action;
            Data = o.Data;
            Type = o.Type;
            Component = o.Component;
            Flags = o.Flags;
            if (o.extras != null) extras = new Bundle(o.extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        // The activity class the intent names (the stand-in keeps the managed type).
        internal Type Component { get; set; }

        /// <summary>
        /// An extras set that was created but is empty gives null in this stub, whereas Android
        /// returns a copy of it.
        /// </summary>
        public Bundle Extras => extras == null || extras.IsEmpty ? null : new Bundle(extras);

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, long value) => Put(name, value);

        public Intent PutExtra(string name, float value) => Put(name, value);

        public Intent PutExtra(string name, double value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public Intent PutExtra(string name, byte[] value) => Put(name, value);

        public Intent PutExtra(string name, Bundle value) => Put(name, value);

        public Intent PutExtra(string name, Android.Net.Uri value) => Put(name, value);

        public Intent PutExtras(Bundle src)
        {
            if (extras == null) extras = new Bundle();
            extras.PutAll(src);
            return this;
        }

        public string GetStringExtra(string name) => extras?.GetString(name);

        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);

        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);

        public float GetFloatExtra(string name, float defaultValue) => extras != null && extras.Get(name)?.ToManaged() is float value ? value : defaultValue;

        public byte[] GetByteArrayExtra(string name) => extras?.Get(name)?.ToManaged() as byte[];

        public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        /// <summary>
        /// The package manager is not asked here, so any intent with a component or an action
        /// resolves, named by the type or by the action string, whereas Android returns null when
        /// no installed activity handles the intent.
        /// </summary>
        public ComponentName ResolveActivity(PackageManager pm) => Component != null ? new ComponentName(Component) : Action != null ? new ComponentName(Action) : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Put(ExtraIntent, target);
            chooser.Put(ExtraTitle, title);
            return chooser;
        }

        Intent Put(string name, object value)
        {
            if (extras == null) extras = new Bundle();
            extras.Put(name, value);
            return this;
        }

        public override string ToString()
        {
            var what = Component != null ? "cmp=" + Component.Name : "act=" + Action;
            if (Data != null) what += " dat=" + Data;
            if (Type != null) what += " typ=" + Type;
            if (extras != null && !extras.IsEmpty) what += " " + extras;
            return "Intent { " + what + " }";
        }
    }
}
