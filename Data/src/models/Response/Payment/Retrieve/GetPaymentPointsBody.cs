/*
 * Models the payment-points body: the result code and description plus a list of points, each
 * described entirely by strings covering city, zone, hours, images, address, type and title.
 */
using System.Collections.Generic;

namespace Data.models.Response.Payment.Retrieve
{
    public class GetPaymentPointsBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<GetPaymentPointsListaPuntosPago> ListaPuntosPago { get; set; }
    }
    public class GetPaymentPointsListaPuntosPago
    {
        public string Ciudad { get; set; }
        public string HoraApertura { get; set; }
        public string HoraEspecial { get; set; }
        /// <summary>
        /// HorasPago and HorasAtencion are separate fields, so fill both where both are shown.
        /// </summary>
        public string HorasPago { get; set; }
        public string Imagen { get; set; }
        public string Zona { get; set; }
        public string Detalle { get; set; }
        public string Direccion { get; set; }
        /// <summary>
        /// Coordinates arrive as strings, so they must be parsed before any numeric use, and
        /// parsing can fail on empty or malformed text.
        /// </summary>
        public string Latitud { get; set; }
        public string Longitud { get; set; }
        public string Tipo { get; set; }
        public string Titulo { get; set; }
        public string URLImagen { get; set; }
        public string HorasAtencion { get; set; }
    }
}
