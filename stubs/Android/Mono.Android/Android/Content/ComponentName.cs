// Stand-in for Android.Content.ComponentName (Mono.Android).
namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        internal ComponentName(System.Type type) => ClassName = type.FullName;

        /// <summary>
        /// Here an action string becomes the class name, whereas Android's ComponentName holds a
        /// package and a class.
        /// </summary>
        internal ComponentName(string action) => ClassName = action;

        public string ClassName { get; }
    }
}
