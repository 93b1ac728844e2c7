/*
 * Holds a SOURCE_CHANNEL value, one BASE_PATH and the paths of the identity service's calls, with
 * an enum that names the path properties. Every path property has an enum member of the same name,
 * while PRD and SOURCE_CHANNEL have none.
 */
namespace Data.models.Environment
{
    /// <summary>
    /// Paths of one user-identity service; ServiceBase.getURLServicesUID puts the host in front.
    /// </summary>
    public class ModelEnvironmentUID
    {
        public bool PRD { get; set; }
        public string SOURCE_CHANNEL { get; set; }
        public string BASE_PATH { get; set; }
        public string CREATE_PATH { get; set; }
        public string RETRIEVE_PATH { get; set; }
        public string RETRIEVE_ENELID_PATH { get; set; }
        public string UPDATE_PATH { get; set; }
        public string UPDATE_PASSWORD_PATH { get; set; }
        public string UPDATE_USERNAME_PATH { get; set; }
        public string DELETE_PATH { get; set; }
        public string REQUEST_PATH { get; set; }
        public string VERIFY_PATH { get; set; }
        public string AUTOLOGIN_PATH { get; set; }
        public string NOTIFY_PATH { get; set; }
        public string ASSOCIATE_PATH { get; set; }
        public string CHECK_ACCOUNT_PATH { get; set; }
    }

    public enum ObjetctModelEnvironmentUID
    {
        BASE_PATH,
        CREATE_PATH,
        RETRIEVE_PATH,
        RETRIEVE_ENELID_PATH,
        UPDATE_PATH,
        UPDATE_PASSWORD_PATH,
        UPDATE_USERNAME_PATH,
        DELETE_PATH,
        REQUEST_PATH,
        VERIFY_PATH,
        AUTOLOGIN_PATH,
        NOTIFY_PATH,
        ASSOCIATE_PATH,
        CHECK_ACCOUNT_PATH,
        /// <summary>
        /// LOGIN_PATH is the only enum member that has no property of that name in
        /// ModelEnvironmentUID.
        /// </summary>
        LOGIN_PATH
    }
}
