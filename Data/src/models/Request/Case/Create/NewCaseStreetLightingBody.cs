/*
 * Carries a new street-lighting case with the same fields as NewCaseBody up to ListaDocumento,
 * plus evvanixID and Token. It adds a DireccionXY address from this namespace. It leaves out Canal
 * and the seven case-handling fields that NewCaseBody ends with, from TipoAtencion to
 * NotificacionElectronica.
 */
using System.Collections.Generic;

namespace Data.models.Request.Case.Create
{
    public class NewCaseStreetLightingBody
    {
        public string CodigoEmpresa { get; set; }
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        public string Direccion { get; set; }
        public string Nota { get; set; }
        public string Email { get; set; }
        public string TipoSolicitud { get; set; }
        public string SolicitudSubTipo { get; set; }
        public string NumeroSuministro { get; set; }
        public string CodigoMunicipio { get; set; }
        public InformacionDireccion InformacionDireccion { get; set; }
        public InformacionContacto InformacionContacto { get; set; }
        public List<ListaDocumento> ListaDocumento { get; set; }
        public DireccionXY DireccionXY { get; set; }
        public string evvanixID { get; set; }
        public string Token { get; set; }
    }
}
