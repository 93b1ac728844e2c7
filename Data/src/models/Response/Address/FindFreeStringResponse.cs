using System.Collections.Generic;

namespace Data.models.Response.Address
{
    /// <summary>
    /// Addresses matching a free-text search. The delegate only keeps the reply when its
    /// JSON.Codigo is "1".
    /// </summary>
    public class FindFreeStringResponse
    {
        public List<ResultadoString> Resultados { get; set; }
    }
}
