/*
 * Declares the smart meter fragment's jump to historical consumption, with an isSmartMeter flag.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter
{
    public interface IResumeFragmentSmartMeterView
    {
        void NavigateToHistoricalConsumption(bool isSmartMeter);
    }
}
