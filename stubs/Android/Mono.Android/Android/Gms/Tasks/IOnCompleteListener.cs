// Stand-in for Android.Gms.Tasks.IOnCompleteListener (Xamarin.GooglePlayServices.Tasks).
using Android.Runtime;

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener : IJavaObject
    {
        void OnComplete(Task task);
    }
}
