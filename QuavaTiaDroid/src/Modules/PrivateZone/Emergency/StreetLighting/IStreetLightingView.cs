/*
 * Declares map, report and summary views. The report step needs an address Resultado, a point ID
 * and a coordinates string.
 */
using Data.models.Response.Address;
using Data.models.Response.Case.Create;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.StreetLighting
{
    public interface IStreetLightingView
    {
        void ShowMapView();
        void ShowReportView(Resultado addressResult, string pointID, string coordinates);
        void ShowSumaryView(NewRequestBody newRequestBody, Resultado addressResult);
    }
}
