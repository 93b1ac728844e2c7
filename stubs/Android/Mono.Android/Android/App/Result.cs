// Stand-in for Android.App.Result (Mono.Android).
namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }
}
