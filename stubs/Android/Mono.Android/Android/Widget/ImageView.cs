// Stand-in for Android.Widget.ImageView (Mono.Android): remembers which image it shows (a drawable
// resource or a bitmap).
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal int ImageResource { get; set; }

        internal Bitmap ImageBitmap { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            ImageBitmap = null;
        }

        public void SetImageDrawable(Drawable drawable)
        {
            // Keeps only the drawable's resource id, not the drawable itself.
            ImageResource = drawable?.ResourceId ?? 0;
            ImageBitmap = null;
        }

        public void SetImageBitmap(Bitmap bm)
        {
            ImageResource = 0;
            ImageBitmap = bm;
        }

        /// <summary>
        /// Does nothing here; Android tints the drawn image with the color.
        /// </summary>
        public void SetColorFilter(Color color)
        {
        }

        internal override void Describe(Host.ViewInfo info)
        {
            if (ImageResource != 0) info.Image = Host.Device.Resources?.NameOf(ImageResource);
            else if (ImageBitmap != null) info.Image = "photo " + ImageBitmap.Width + "x" + ImageBitmap.Height;
        }
    }
}
