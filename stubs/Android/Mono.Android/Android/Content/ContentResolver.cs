// Stand-in for Android.Content.ContentResolver (Mono.Android): opens what a content or file address
// names; on the stand-in device, the files the host hands in.
using System.IO;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = uri?.Path;
            if (path == null || !File.Exists(path)) throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            return File.OpenRead(path);
        }
    }
}
