// Stand-in for Com.Adobe.Marketing.Mobile.LoggingMode (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public enum LoggingMode
    {
        Error,
        Warning,
        Debug,
        Verbose,
    }
}
