/*
 * Reply shape for a unique service query: the Header plus a body with Company, ClientNumber, Code,
 * DVClientNumber and Mensagge strings. These are matched to JSON keys by property name, since no
 * JsonProperty attributes are set.
 */
using Newtonsoft.Json;

namespace Data.models.Response
{
    public class UniqueServiceBodyResponse
    {
        public string Company { get; set; }
        public string ClientNumber { get; set; }
        public string Code { get; set; }
        public string DVClientNumber { get; set; }
        public string Mensagge { get; set; }
    }
    
    public class UniqueServiceResponse
    {
        public UniqueServiceBodyResponse Body { get; set; }
        public Header Header { get; set; }
    }
}
