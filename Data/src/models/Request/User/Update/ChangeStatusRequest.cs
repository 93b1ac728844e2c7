/*
 * Flat request with country, status identifier, evvanixID, subject, message id and username, and
 * no Header/Body envelope.
 */
namespace Data.models.Request.User.Update
{
    public class ChangeStatusRequest
    {
        public string country { get; set; }
        public string statusUID { get; set; }
        public string evvanixID { get; set; }
        public string Subject { get; set; }
        public string MessageId { get; set; }
        public string username { get; set; }
    }
}
