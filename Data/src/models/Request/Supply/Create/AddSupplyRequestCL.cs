/*
 * Declares no members; AddSupplyRequest is the variant with a Header and Body.
 */
namespace Data.models.Request.Supply.Create
{
    public class AddSupplyRequestCL
    {
    }
}
