/*
 * Declares no members, so any instance holds no data at all.
 */
namespace Data.models.Response.Client
{
    public class ClientNumberHeader
    {
    }
}
