/*
 * Declares an empty class with no members to fill.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetBoletaRequest
    {
    }
}
