// Stand-in for Android.Widget.IFilterable (Mono.Android).
using Android.Runtime;

namespace Android.Widget
{
    public interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }
}
