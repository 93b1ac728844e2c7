/*
 * An empty class with no properties, so it carries no data.
 */
namespace Data.models.Request.Supply.Retrieve
{
    public class UniqueServiceRequest
    {
    }
}
