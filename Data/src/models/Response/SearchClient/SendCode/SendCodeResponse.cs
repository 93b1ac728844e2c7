/*
 * Models the reply to a send-code request: the shared Header plus a body with a result code and
 * its description.
 */
using System;

namespace Data.models.Response.SearchClient.SendCode
{
    //Body
    public class SendCodeBody
    {
        public String CodigoResultado { get; set; }
        public String DescripcionResultado { get; set; }
    }

    public class SendCodeResponse
    {
        public Header Header { get; set; }
        public SendCodeBody Body { get; set; }
    }
}
