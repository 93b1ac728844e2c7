/*
 * Declares the meter reading host: carousel, supply bar with address and number, and back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading
{
    public interface IMeterReadingView
    {
        void ShowMeterCarouselView();
        void ShowSupplyBar(string address, string supplyNumber);
        void GoBack();
    }
}
