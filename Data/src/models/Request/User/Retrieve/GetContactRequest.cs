/*
 * Declares no members and carries no request data.
 */
namespace Data.models.Request.User.Retrieve
{
    public class GetContactRequest
    {
    }
}
