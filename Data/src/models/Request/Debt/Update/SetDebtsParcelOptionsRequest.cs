/*
 * Declares an empty update request type with no members.
 */
namespace Data.models.Request.Debt.Update
{
    public class SetDebtsParcelOptionsRequest
    {
    }
}
