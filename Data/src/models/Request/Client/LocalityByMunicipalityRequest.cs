/*
 * Has no properties, so it sends no municipality or locality.
 */
namespace Data.models.Request.Client
{
    public class LocalityByMunicipalityRequest
    {
    }
}
