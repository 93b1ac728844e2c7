/*
 * Declares an empty request type with no properties at all.
 */
namespace Data.models.Request.CBill
{
    public class SetCBillRequest
    {
    }
}
