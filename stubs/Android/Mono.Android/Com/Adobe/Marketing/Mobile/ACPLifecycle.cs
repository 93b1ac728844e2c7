// Stand-in for Com.Adobe.Marketing.Mobile.ACPLifecycle (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public sealed class ACPLifecycle : Java.Lang.Object
    {
        ACPLifecycle()
        {
        }

        public static void RegisterExtension()
        {
        }
    }
}
