/*
 * Declares an empty class in the debt-retrieval response namespace.
 */
namespace Data.models.Response.Debt.Retrieve
{
    public class GetDebtssBody
    {
    }
}
