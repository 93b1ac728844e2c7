/*
 * A flat request with no Header or Body wrapper. All seven values, from valor_busqueda to
 * cod_oficina, are strings set directly on it.
 */
namespace Data.models.Request.Payment_method.Retrieve
{
    public class GetDebtsRequest
    {
        public string valor_busqueda { get; set; }
        public string id_empresa { get; set; }
        public string cod_recaudador { get; set; }
        public string cred_recaudador { get; set; }
        public string tipo_busqueda { get; set; }
        public string cod_caja_recaudador { get; set; }
        public string cod_oficina { get; set; }
    }
}
