/*
 * Models the reply to a code check: the shared Header plus a body with a result code and its
 * description.
 */
using System;

namespace Data.models.Response.SearchClient.CheckCode
{
    //Body
    public class CheckCodeBody
    {
        public String CodigoResultado { get; set; }
        public String DescripcionResultado { get; set; }
    }

    public class CheckCodeResponse
    {
        public Header Header { get; set; }
        public CheckCodeBody Body { get; set; }
    }
}
