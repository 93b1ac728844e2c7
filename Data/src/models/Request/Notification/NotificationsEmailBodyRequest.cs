/*
 * Describes one outgoing mail: the recipient, subject and body text, plus CC, BCC and attachment
 * arrays.
 */
namespace Data.models.Request.Notification
{
    /// <summary>
    /// FromAddress is always overwritten by EmailBusinessFacade.SendNotificationEmail.
    /// </summary>
    public class NotificationsEmailBodyRequest
    {
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string MailSubject { get; set; }
        public string MailBody { get; set; }
        /// <summary>
        /// NotificationEmailList and NotificationEmailAttachmentRequest declare no fields, so
        /// entries of these three arrays carry no data.
        /// </summary>
        public NotificationEmailList[] CCList { get; set; }
        public NotificationEmailList[] BCCList { get; set; }
        public NotificationEmailAttachmentRequest[] Attachment { get; set; }
    }
}
