// Stand-in for Android.Graphics.SurfaceTexture (Mono.Android): the surface a TextureView hands to the
// camera preview.
namespace Android.Graphics
{
    public class SurfaceTexture : Java.Lang.Object
    {
        internal SurfaceTexture()
        {
        }
    }
}
