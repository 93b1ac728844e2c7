// Stand-in for Android.Views.TextureView (Mono.Android): a view showing a stream (the camera preview);
// its surface becomes available to the listener once the view is on screen.
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class TextureView : View
    {
        ISurfaceTextureListener listener;
        SurfaceTexture surface;

        public TextureView(Context context) : base(context)
        {
        }

        public TextureView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ISurfaceTextureListener SurfaceTextureListener
        {
            get => listener;
            set
            {
                listener = value;
                // As on Android, the surface comes with the first layout pass after the view is
                // attached to a shown window.
                Host.Device.Loop.Post(() =>
                {
                    if (surface != null || listener == null || !IsShown) return;
                    surface = new SurfaceTexture();
                    var size = LayoutParameters;
                    listener.OnSurfaceTextureAvailable(surface, size?.Width > 0 ? size.Width : 1080, size?.Height > 0 ? size.Height : 1920);
                });
            }
        }

        public interface ISurfaceTextureListener : IJavaObject
        {
            void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height);

            bool OnSurfaceTextureDestroyed(SurfaceTexture surface);

            void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height);

            void OnSurfaceTextureUpdated(SurfaceTexture surface);
        }
    }
}
