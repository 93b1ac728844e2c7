/*
 * Nine strings sent together, naming the process and templateName, the contact with its
 * contactType, the language and channel, and the username, sessionId and keyId.
 */
namespace Data.models.Request.User.Create
{
    public class SendOTPBody
    {
        public string process { get; set; }
        public string templateName { get; set; }
        public string contact { get; set; }
        public string contactType { get; set; }
        public string language { get; set; }
        public string channel { get; set; }
        public string username { get; set; }
        public string sessionId { get; set; }
        public string keyId { get; set; }
    }
}
