/*
 * Holds a minimum-maximum consumption result: result code and description, then data with the
 * supply number, string date bounds, a consumo split into activa and reactiva minimo and maximo
 * pairs, and an estampa range.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    public class GetMinimumMaximumConsumptionBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public Data data { get; set; }
    }

    public class Data
    {
        /// <summary>
        /// Here nro_suministro is a long, while the hourly-range data holds it as a string.
        /// </summary>
        public long nro_suministro { get; set; }
        public string fecha_inicial { get; set; }
        public string fecha_final { get; set; }
        public Consumo consumo { get; set; }
        public Estampa estampa { get; set; }
    }

    public class Consumo
    {
        public Activa activa { get; set; }
        public Reactiva reactiva { get; set; }
    }

    public class Activa
    {
        public int minimo { get; set; }
        public int maximo { get; set; }
    }

    public class Reactiva
    {
        public int minimo { get; set; }
        public int maximo { get; set; }
    }

    public class Estampa
    {
        public string desde { get; set; }
        public string hasta { get; set; }
    }
}
