/*
 * Carries only a result code and its description, both as strings.
 */
namespace Data.models.Response.Supply.Update
{
    public class ChangeSupplyOwnerBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }
}
