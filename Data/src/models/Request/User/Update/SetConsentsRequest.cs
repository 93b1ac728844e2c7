namespace Data.models.Request.User.Update
{
    public class SetConsentsRequest
    {
        public Header Header { get; set; }
        public SetConsentsBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text; the flags arrive as the quoted text "True"/"False".
    /// </summary>
    public class SetConsentsBody
    {
        public string ConsentimientoMarketing { get; set; }
        public string ConsentimientoTerceros { get; set; }
        public string ConsentimientoPerfil { get; set; }
        public string IdCliente { get; set; }
        public string ComunicacionPorSms { get; set; }
        public string ComunicacionPorEmail { get; set; }
    }
}
