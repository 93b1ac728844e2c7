namespace Data.models.Request.Notification
{
    /// <summary>
    /// An entry of the CC/BCC lists. The app only ever sends empty lists, so no field is known.
    /// </summary>
    public class NotificationEmailList
    {
    }
}
