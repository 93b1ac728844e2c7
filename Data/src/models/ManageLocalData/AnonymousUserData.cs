/*
 * Realm-persisted client details, all stored as strings: client number, first and last name,
 * document type and identity number, email, and primary and secondary phone numbers.
 */
using Realms;

namespace Data.models.ManageLocalData
{
    public class AnonymousUserData : RealmObject
    {
        public string numberClient { get; set; }

        public string name { get; set; }

        public string lastname { get; set; }

        public string identityNumber { get; set; }

        public string email { get; set; }

        public string primaryPhone { get; set; }

        public string secondaryPhone { get; set; }

        public string typeDocument { get; set; }
    }
}
