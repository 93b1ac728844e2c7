// Stand-in for Com.Adobe.Marketing.Mobile.InvalidInitException (the Adobe Experience Platform SDK
// binding).
namespace Com.Adobe.Marketing.Mobile
{
    public class InvalidInitException : Java.Lang.Exception
    {
        public InvalidInitException(string message) : base(message)
        {
        }
    }
}
