// Stand-in for Com.Adobe.Marketing.Mobile.ACPUserProfile (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public sealed class ACPUserProfile : Java.Lang.Object
    {
        ACPUserProfile()
        {
        }

        public static void RegisterExtension()
        {
        }
    }
}
