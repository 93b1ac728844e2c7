namespace Data.models.Request
{
    /// <summary>
    /// Envelope header of every backend request; the backend dispatches on Funcionalidad.
    /// </summary>
    public class Header
    {
        public string SistemaOrigen { get; set; }
        public string FechaHora { get; set; }
        public string Funcionalidad { get; set; }
        public string IdPeticion { get; set; }
        public string CodSistema { get; set; }
    }
}
