// Stand-in for Android.Gms.Tasks.RuntimeExecutionException (Xamarin.GooglePlayServices.Tasks): what
// reading the result of a failed task throws.
namespace Android.Gms.Tasks
{
    public class RuntimeExecutionException : Java.Lang.RuntimeException
    {
        public RuntimeExecutionException(Java.Lang.Throwable cause) : base(cause?.Message)
        {
        }
    }
}
