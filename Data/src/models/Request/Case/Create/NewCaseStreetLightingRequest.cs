/*
 * Pairs the common Header with a NewCaseStreetLightingBody as the Body.
 */
namespace Data.models.Request.Case.Create
{
    public class NewCaseStreetLightingRequest
    {
        public Header Header { get; set; }
        public NewCaseStreetLightingBody Body { get; set; }
    }
}
