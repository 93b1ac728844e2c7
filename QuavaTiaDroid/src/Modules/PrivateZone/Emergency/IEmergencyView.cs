/*
 * Declares the emergency menu's exits: blackout supply list, emergency, street lighting, blackout
 * schedule and back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Emergency
{
    public interface IEmergencyView
    {
        void NavigateToBlackoutListSupply();

        void NavigateToEmergency();

        void NavigateToStreetLighting();

        void NavigateToBlackoutSchedule();

        void DoBack();
    }
}
