/*
 * An empty request class with no Header, no Body and no fields.
 */
namespace Data.models.Request.Debt.Retrieve
{
    public class GetDebtsParcelOptionsRequest
    {
    }
}
