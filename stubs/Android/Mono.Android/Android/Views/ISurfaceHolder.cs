// Stand-in for Android.Views.ISurfaceHolder (Mono.Android).
using Android.Runtime;

namespace Android.Views
{
    public interface ISurfaceHolder : IJavaObject
    {
        void SetFormat([GeneratedEnum] Android.Graphics.Format format);
    }
}
