// Stand-in for Android.Content.ActivityFlags (Mono.Android): the launch flags the stand-in device
// honours (clear top, new/clear task, reorder to front, single top).
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 32768,
        ReorderToFront = 131072,
        NoAnimation = 65536,
        ClearTop = 67108864,
        NewTask = 268435456,
        SingleTop = 536870912,
        NoHistory = 1073741824,
    }
}
