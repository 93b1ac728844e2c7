/*
 * Realm-stored response header holding the request identifier, with change notification
 * suppressed.
 */
using PropertyChanged;
using Realms;

namespace Data.models.Response
{
    public class Header : RealmObject
    {
        [DoNotNotify]
        public string IdPeticion { get; set; }
    }
}
