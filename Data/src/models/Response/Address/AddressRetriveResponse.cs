using System.Collections.Generic;

namespace Data.models.Response.Address
{
    /// <summary>
    /// Addresses found near a coordinate. The delegate only keeps the reply when its JSON.Codigo
    /// is "1".
    /// </summary>
    public class AddressRetriveResponse
    {
        public List<Resultado> Resultados { get; set; }
    }
}
