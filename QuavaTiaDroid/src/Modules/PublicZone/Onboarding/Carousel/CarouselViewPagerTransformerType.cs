/*
 * Page transition styles a carousel can pick, numbered zero through four.
 */
namespace QuavaTia.Droid.Modules.PublicZone.Onboarding.Carousel
{
    public enum CarouselViewPagerTransformerType
    {
        Default = 0,
        Flow = 1,
        SlideOver = 2,
        Depth = 3,
        Zoom = 4
    }
}
