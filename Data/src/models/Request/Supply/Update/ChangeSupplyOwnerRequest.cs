/*
 * Declares no members, so an instance holds nothing to send.
 */
namespace Data.models.Request.Supply.Update
{
    public class ChangeSupplyOwnerRequest
    {
    }
}
