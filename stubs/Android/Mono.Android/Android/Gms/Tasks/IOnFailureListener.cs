// Stand-in for Android.Gms.Tasks.IOnFailureListener (Xamarin.GooglePlayServices.Tasks).
using Android.Runtime;

namespace Android.Gms.Tasks
{
    public interface IOnFailureListener : IJavaObject
    {
        void OnFailure(Java.Lang.Exception e);
    }
}
