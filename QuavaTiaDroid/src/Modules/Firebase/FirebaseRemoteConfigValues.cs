namespace QuavaTia.Droid.Modules.Firebase
{
    /// <summary>
    /// The remote config values the app reads, as static fields. They hold the app's defaults until
    /// RemoteFirebaseListener copies the fetched values in.
    /// </summary>
    public class FirebaseRemoteConfigValues
    {
        /// <summary>
        /// True makes the next launch fetch remote config before the update check. A fetch clears
        /// it; MainPresenter sets it again when it skips one.
        /// </summary>
        public static bool needCallFirebase = true;

        /// <summary>
        /// Store page the update dialog opens.
        /// </summary>
        public static string urlApp = "";

        /// <summary>
        /// Lowest app version allowed to run; empty means no forced update.
        /// </summary>
        public static string versionApp = "";

        /// <summary>
        /// Key the user-account lookups use to encrypt their query outside production.
        /// </summary>
        public static string EncryptionKeyUat = "";
    }
}
