/*
 * Gives each subclass T one lazily created instance and a shared database client for messaging.
 */
using System;
using System.Net.Http;
using Firebase.Database;

namespace Data.services.Base
{
    public abstract class MessagingBase<T> : MasterBase where T : class
    {
        private static readonly Lazy<T> sInstance = new Lazy<T>(() => CreateInstanceOfT());

        public static T Instance
        {
            get { return sInstance.Value; }
        }

        private static T CreateInstanceOfT()
        {
            // Passing true lets T keep a non-public parameterless constructor, and Lazy's default
            // mode runs this only once even when first access is concurrent.
            return Activator.CreateInstance(typeof(T), true) as T;
        }

        /// <summary>
        /// Because this is a static field of a generic type, one client exists for each closed
        /// MessagingBase&lt;T&gt;.
        /// </summary>
        static readonly FirebaseClient firebaseClient = new FirebaseClient("https://messaging-app.example/");
        internal static FirebaseClient FirebaseClient
        {
            get
            {
                return firebaseClient;
            }
        }
    }
}
