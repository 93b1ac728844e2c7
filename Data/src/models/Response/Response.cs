/*
 * Generic service reply that pairs the shared Header with a body carrying a result code and its
 * description.
 */
using PropertyChanged;

namespace Data.models.Response
{
    public class Response
    {
        public Header Header { get; set; }
        public ResponseBody Body { get; set; }
    }

    public class ResponseBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }
}
