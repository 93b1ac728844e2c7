// Stand-in for Android.Text.Method.IMovementMethod (Mono.Android).
namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject
    {
    }
}
