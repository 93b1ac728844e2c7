// Stand-in for Android.Views.InputMethods.ShowSoftInputFlags (Mono.Android).
using System;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowSoftInputFlags
    {
        None = 0,
        Implicit = 1,
        Forced = 2,
    }
}
