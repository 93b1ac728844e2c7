/*
 * Callback that returns the View to show for a given page position.
 */
using Android.Views;

namespace QuavaTia.Droid.Modules.PublicZone.Onboarding.Carousel
{
    public interface IViewListener
    {
        View SetViewForPosition(int position);
    }
}
