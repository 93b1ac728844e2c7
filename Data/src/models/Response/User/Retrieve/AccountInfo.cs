using PropertyChanged;
using Realms;

namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// The signed-in account as stored by Realm; a stored record is what marks the user as logged
    /// in. The casing follows the account service's JSON.
    /// </summary>
    public class AccountInfo : RealmObject
    {
        [DoNotNotify]
        public string evvanixId { get; set; }
        [DoNotNotify]
        public string email { get; set; }
        [DoNotNotify]
        public string firstName { get; set; }
        [DoNotNotify]
        public string lastName { get; set; }
        [DoNotNotify]
        public string countryCode { get; set; }
        [DoNotNotify]
        public string phoneNumber { get; set; }
        [DoNotNotify]
        public bool enabled { get; set; }
        [DoNotNotify]
        public bool fastRegistration { get; set; }
        [DoNotNotify]
        public string personalId { get; set; }
    }
}
