// Stand-in for Com.Adobe.Marketing.Mobile.IAdobeCallback (the Adobe Experience Platform SDK binding).
using Android.Runtime;

namespace Com.Adobe.Marketing.Mobile
{
    public interface IAdobeCallback : IJavaObject
    {
        void Call(Java.Lang.Object p0);
    }
}
