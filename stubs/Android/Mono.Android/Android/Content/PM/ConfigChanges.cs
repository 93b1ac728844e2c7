// Stand-in for Android.Content.PM.ConfigChanges (Mono.Android).
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024,
    }
}
