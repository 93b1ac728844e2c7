/*
 * Declares no members, so an instance carries no data.
 */
namespace Data.models.Request.User.Create
{
    public class ReportGenerationRequest
    {
    }
}
