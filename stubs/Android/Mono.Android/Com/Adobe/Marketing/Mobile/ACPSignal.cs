// Stand-in for Com.Adobe.Marketing.Mobile.ACPSignal (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public sealed class ACPSignal : Java.Lang.Object
    {
        ACPSignal()
        {
        }

        public static void RegisterExtension()
        {
        }
    }
}
