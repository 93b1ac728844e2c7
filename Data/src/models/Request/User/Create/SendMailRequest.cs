/*
 * An empty class with no properties to set or send.
 */
namespace Data.models.Request.User.Create
{
    public class SendMailRequest
    {
    }
}
