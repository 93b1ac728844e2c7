// Part of the stand-in device (not an Android API): a view whose items the host can pick (a spinner,
// a list, a recycler view).
using System.Collections.Generic;

namespace Android.Host
{
    internal interface IPickable
    {
        IEnumerable<string> PickableItems();

        // The app's part of a pick (run as app code), after the host's checks.
        System.Action PickAction(int position);
    }
}
