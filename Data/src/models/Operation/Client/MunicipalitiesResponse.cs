/*
 * An empty response type: it declares no members and carries no data.
 */
namespace Data.models.Operation.Client
{
    public class MunicipalitiesResponse
    {
    }
}
