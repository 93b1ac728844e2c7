// Stand-in for Android.Views.IViewParent (Mono.Android).
namespace Android.Views
{
    public interface IViewParent : Android.Runtime.IJavaObject
    {
        IViewParent Parent { get; }
    }
}
