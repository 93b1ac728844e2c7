/*
 * Wraps a ChangeSupplyOwnerBody result together with a Header in one object.
 */
namespace Data.models.Response.Supply.Update
{
    public class ChangeSupplyOwnerResponse
    {
        public ChangeSupplyOwnerBody Body { get; set; }
        public Header Header { get; set; }
    }
}
