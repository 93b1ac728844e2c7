namespace Data.models.Response.Maps
{
    public class Sucursal
    {
        public string Detalle { get; set; }
        public string Direccion { get; set; }
        public string HoraApertura { get; set; }
        public string HoraEspecial { get; set; }
        public string HoraPago { get; set; }
        public string Imagen { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
        public string Tipo { get; set; }
        public string Titulo { get; set; }
        /// <summary>
        /// Text coordinates, kept separate from the double Latitud and Longitud.
        /// </summary>
        public string OtherLatitud { get; set; }
        public string OtherLongitud { get; set; }
        
        // User distance to this location
        public double UserDistance { get; set; } = 0.0;
        
        // Flag to indicate if user distance has been calculated
        public bool HasUserDistance { get; set; } = false;

        public double Longitude => Longitud is var longitud ? longitud : 0.0;

        public double Latitude => Latitud is var latitud ? latitud : 0.0;

        /// <summary>
        /// Validates if the GPS coordinates are valid (latitude between -90 and 90, longitude between -180 and 180)
        /// </summary>
        /// <returns>True if coordinates are valid, false otherwise</returns>
        public bool HasValidCoordinates()
        {
            var lat = Latitude;
            var lng = Longitude;
            // Bounds are inclusive, so -90 and 180 pass while 90.5 fails. NaN fails every
            // comparison, and 0,0 from missing keys passes.
            return lat >= -90.0 && lat <= 90.0 && lng >= -180.0 && lng <= 180.0;
        }
    }
}
