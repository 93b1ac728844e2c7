/*
 * Declares no members; SupplyGeneralDataRequestFaro is the variant with a Header and Body.
 */
namespace Data.models.Request.Supply.Retrieve
{
    public class SupplyGeneralDataRequest
    {
    }
}
