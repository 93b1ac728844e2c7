// Stand-in for Com.Adobe.Marketing.Mobile.ACPIdentity (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public sealed class ACPIdentity : Java.Lang.Object
    {
        ACPIdentity()
        {
        }

        public static void RegisterExtension()
        {
        }
    }
}
