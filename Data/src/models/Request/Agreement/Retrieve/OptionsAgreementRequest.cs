/*
 * An empty class with no members, so it holds no options.
 */
namespace Data.models.Request.Agreement.Retrieve
{
    public class OptionsAgreementRequest
    {
    }
}
