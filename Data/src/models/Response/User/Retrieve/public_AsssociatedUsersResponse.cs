/*
 * Declares a public class with no members, so an instance carries no data.
 */
namespace Data.models.Response.User.Retrieve
{
    public class public_AsssociatedUsersResponse
    {
    }
}
