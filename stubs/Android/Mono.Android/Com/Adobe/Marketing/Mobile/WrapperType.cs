// Stand-in for Com.Adobe.Marketing.Mobile.WrapperType (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public enum WrapperType
    {
        None,
        ReactNative,
        Flutter,
        Cordova,
        Unity,
        Xamarin,
    }
}
