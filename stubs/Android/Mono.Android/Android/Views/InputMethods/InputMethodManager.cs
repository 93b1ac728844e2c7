// Stand-in for Android.Views.InputMethods.InputMethodManager (Mono.Android): the stand-in device has
// no soft keyboard; the calls only answer as Android does.
using Android.OS;

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;

        public void ToggleSoftInputFromWindow(IBinder windowToken, ShowSoftInputFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }

        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) => view != null;
    }
}
