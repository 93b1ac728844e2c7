/*
 * Callback that fills the given ImageView for one page position.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.PublicZone.Onboarding.Carousel
{
    public interface IImageListener
    {
        void SetImageForPosition(int position, ImageView imageView);
    }
}
