namespace Data.models.Request.Notification
{
    /// <summary>
    /// An attachment entry. The app only ever sends an empty list, so no field is known.
    /// </summary>
    public class NotificationEmailAttachmentRequest
    {
    }
}
