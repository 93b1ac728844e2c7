// Stand-in for Android.Provider.MediaStore (Mono.Android): the camera action and reading a picked
// image (the photo file the host handed in).
using Android.Content;
using Android.Graphics;

namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";

        public sealed class Images : Java.Lang.Object
        {
            public sealed class Media : Java.Lang.Object
            {
                public static Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url)
                {
                    using (var stream = cr.OpenInputStream(url))
                    {
                        return BitmapFactory.DecodeStream(stream);
                    }
                }
            }
        }
    }
}
