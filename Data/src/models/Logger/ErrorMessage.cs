/*
 * Realm-persisted record of a service call's name, request text, response text and timestamp
 * string.
 */
using System;
using Realms;

namespace Data.models.Logger
{
    public class ErrorMessage : RealmObject
    {
        public string ServiceName { get; set; }

        public string ServiceRequest { get; set; }

        public string ServiceResponse { get; set; }

        public string DateAndTimeString { get; set; }

        /// <summary>
        /// Parsed anew on each read, so text not in the yyyy/MM/dd HH:mm:ss 24-hour form makes this
        /// getter throw.
        /// </summary>
        public Object DateAndTime {
            get { return DateTime.ParseExact (DateAndTimeString, "yyyy/MM/dd HH:mm:ss", null); }
        }
    }
}
