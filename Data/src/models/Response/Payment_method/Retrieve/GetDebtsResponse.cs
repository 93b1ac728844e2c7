/*
 * Defines the reply shapes for retrieving debts and payment methods. A debts reply wraps a return
 * object whose return code, description and list of Deuda entries arrive together. A payment
 * methods reply carries a cart, its own return code and description, and a list of button links
 * with images. Deuda also derives from RealmObject, so debt entries read from a reply can be
 * stored in the local Realm database.
 */
using Data.Sources.Router.APIGateway;
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;


namespace Data.models.Response.Payment_method.Retrieve
{
    /// <summary>
    /// Preserving all members keeps the linker from removing properties that are set only through
    /// reflection, by Realm or by the JSON deserializer.
    /// </summary>
    [PreserveAttribute(AllMembers = true)]
    public class Deuda : RealmObject
    {
        public int trx_id_rdd { get; set; }
        public string cod_barra { get; set; }
        public string tipo_deuda { get; set; }
        /// <summary>
        /// Amount and dates are plain strings, so sorting or adding debts needs explicit parsing
        /// first.
        /// </summary>
        public string monto_deuda { get; set; }
        public string tipo_documento { get; set; }
        public string numero_documento { get; set; }
        public string fecha_emision { get; set; }
        public string fecha_vencimiento { get; set; }
        public string nombre_cliente { get; set; }
        public string estado_cliente { get; set; }
        public string direccion { get; set; }
        public string mensaje { get; set; }
        public string publicidad { get; set; }
    }

    public class GetDebtsResponse
    {
        public GetDebtsReturn Return { get; set; }
    }

    public class GetDebtsReturn
    {
        public string codigo_retorno { get; set; }
        public string descripcion_retorno { get; set; } 
        /// <summary>
        /// The list is named after its element type, Deuda, so the JSON key and the class share one
        /// name.
        /// </summary>
        public List<Deuda> Deuda { get; set; }
    }

    public class Cart
    {
        public string Idcart { get; set; }
        public string TotalCart { get; set; }
    }

    public class GetPaymentMethodsResponse
    {
        public Cart Cart { get; set; }
        public string Cod_retorno { get; set; }
        public string Des_retorno { get; set; }
        public List<Url> Urls { get; set; }
    }

    public class Url
    {
        public string Btn_name { get; set; }
        public string Btn_url { get; set; }
        public string Image_url { get; set; }
    }

    /// <summary>
    /// These two bodies declare no members, so deserializing into them keeps no data.
    /// </summary>
    public class GetDebtsBody
    {
    }
    public class GetPaymentMethodsBody
    {
    }

    /// <summary>
    /// Return has the same three members as GetDebtsReturn, so both can receive the same JSON
    /// shape.
    /// </summary>
    public class Return
    {
        public string codigo_retorno { get; set; }
        public string descripcion_retorno { get; set; }
        public List<Deuda> Deuda { get; set; }
    }
}
