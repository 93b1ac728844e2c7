// Stand-in for Android.App.ApplicationAttribute (Mono.Android): marks the app's Application class;
// the stand-in device creates it and runs its OnCreate before the launcher activity.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }
}
