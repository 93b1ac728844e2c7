/*
 * A country string plus a List of Claims; it is the List-based counterpart of UserAttributes.
 */
using System.Collections.Generic;

namespace Data.models.Request.User.Create.RegistrationFastBody
{
    public class Attributes
    {
        public string country { get; set; }
        public List<Claims> claims { get; set; }
    }
}
