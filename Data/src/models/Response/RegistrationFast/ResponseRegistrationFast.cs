/*
 * Models the quick registration reply. The outer type pairs a Header with a Body whose numeric
 * code and message come with a Data object holding a single identifier string.
 */
using System;

namespace Data.models.Response.RegistrationFast
{
    public class ResponseBodyRegistrationFast
    {

        public class Body
        {
            public int code { get; set; }
            public String message { get; set; }
            public Data data { get; set; }
        }
        /// <summary>
        /// Inside ResponseBodyRegistrationFast, the name Data resolves to this nested class rather
        /// than to the enclosing Data namespace.
        /// </summary>
        public class Data
        {
            public String evvanixId { get; set; }
        }
    }

    public class ResponseRegistrationFast
    {
        public Header Header { get; set; }
        public ResponseBodyRegistrationFast.Body Body { get; set; }
    }
}
