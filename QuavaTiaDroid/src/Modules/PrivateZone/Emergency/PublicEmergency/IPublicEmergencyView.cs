/*
 * Declares the map, report and summary views of a public emergency flow. The report needs a
 * DireccionXY, and the summary also needs the NewRequestBody.
 */
using Data.models.Request.Case.Create;
using Data.models.Response.Address;
using Data.models.Response.Case.Create;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency
{
    public interface IPublicEmergencyView
    {
        void ShowMapView();
        void ShowReportView(DireccionXY direccionXY);
        void ShowSumaryView(NewRequestBody newRequestBody, DireccionXY direccionXY);
    }
}
