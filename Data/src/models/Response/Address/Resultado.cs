using Data.models.Response.Maps;

namespace Data.models.Response.Address
{
    /// <summary>
    /// One address found near a coordinate.
    /// </summary>
    public class Resultado
    {
        public DireccionXY Direccion_XY { get; set; }

        public object Status { get; set; }

        public object Enriquecimiento { get; set; }
    }
}
