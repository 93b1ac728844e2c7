// Stand-in for Com.Adobe.Marketing.Mobile.MobilePrivacyStatus (the Adobe Experience Platform SDK
// binding).
namespace Com.Adobe.Marketing.Mobile
{
    public enum MobilePrivacyStatus
    {
        OptIn,
        OptOut,
        Unknown,
    }
}
