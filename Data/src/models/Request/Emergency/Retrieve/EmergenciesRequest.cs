/*
 * Has no members, so this request carries no data.
 */
namespace Data.models.Request.Emergency.Retrieve
{
    public class EmergenciesRequest
    {
    }
}
