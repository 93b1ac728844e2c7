/*
 * Carries one meter reading for a supply as strings: either a single reading or day, night and
 * peak readings, with the reference month and year, sender, date and attachment. Only
 * LegibilidadMedidor is a bool.
 */
namespace Data.models.Request.Case.Create
{
    public class MeterReadingBody
    {
        public string NumeroSuministro { get; set; }
        public string Lectura { get; set; }
        public string LecturaDiurna { get; set; }
        public string LecturaNocturna { get; set; }
        public string LecturaPunta { get; set; }
        public string CodigoEmpresa { get; set; }
        public string Nota { get; set; }
        public string MesReferencia { get; set; }
        public string AnioReferencia { get; set; }
        public string NombreRemitente { get; set; }
        public string TelefonoRemitente { get; set; }
        public string FechaLectura { get; set; }
        public string ArchivoAdjunto { get; set; }
        public bool LegibilidadMedidor { get; set; }
        public string evvanixID { get; set; }
    }
}
