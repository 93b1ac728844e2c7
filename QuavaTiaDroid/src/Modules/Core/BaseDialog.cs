/*
 * Abstract DialogFragment base whose subclasses report their layout resource id.
 */
using Android.App;
using Android.OS;
using AndroidX.Fragment.App;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.Core
{
    public abstract class BaseDialog : DialogFragment
    {
        public abstract int ProvideLayoutId();
    }
}
