/*
 * Declares the meter reading carousel: continue to reading, and button on or off.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Carousel
{
    public interface IMeterReadingCarouselView
    {
        void NavigateToMeterReading();
        void EnableButton();
        void DisableButton();
    }
}
