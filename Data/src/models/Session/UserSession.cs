/*
 * Realm-stored session record holding login credentials, document type, the retrieved profile
 * body, fingerprint and phone-login flags, an automatic logoff time and a token. Every property is
 * marked DoNotNotify, so PropertyChanged weaving raises no change events for any of them.
 */
using System;
using Data.models.Response.User.Retrieve;
using Newtonsoft.Json;
using PropertyChanged;
using Realms;

namespace Data.models.Session
{
    public class UserSession  : RealmObject
    {
        [DoNotNotify]
        public string Username { get; set; } 
        [DoNotNotify]
        public string Password { get; set; } 
        [DoNotNotify]
        public string TypeDocument { get; set; } 
        /// <summary>
        /// Realm can only store this link if GetProfileBody is itself a Realm object.
        /// </summary>
        [DoNotNotify]
        public GetProfileBody userData { get; set; } 
        [DoNotNotify]
        public bool FingerPrint { get; set; } 
        [DoNotNotify]
        public bool IsPhoneLogin { get; set; } 
        [DoNotNotify]
        public DateTimeOffset AutomaticLogoff { get; set; } 
        [DoNotNotify]
        public string UsernameLogin { get; set; } 
        [DoNotNotify]
        public string PasswordLogin { get; set; }

        [DoNotNotify]
        public string token_id { get; set; }
    }
}
