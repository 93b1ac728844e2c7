namespace Data.models.Request.Case.Create
{
    /// <summary>
    /// The address of a street-lighting case, mapped from an address lookup result
    /// (Data.models.Response.Address.DireccionXY) by the emergency map screen.
    /// </summary>
    public class DireccionXY
    {
        public string Direccion { get; set; }
        public string IdDireccion { get; set; }
        public string NumeroCalle { get; set; }
        public string Calle { get; set; }
        public string IdCalle { get; set; }
        public string Municipio { get; set; }
        public string IdMunicipio { get; set; }
        public string IdCiudad { get; set; }
        public string LocalidadX { get; set; }
        public string LocalidadY { get; set; }
        public string IdNivel { get; set; }
        public string Provincia { get; set; }
        public string Region { get; set; }
        public string Lot { get; set; }
        public string Esquina { get; set; }
        public string Bloque { get; set; }
    }
}
