namespace Data.models.Environment
{
    /// <summary>
    /// Paths of one API gateway service; ServiceBase.getURLServices puts the host in front.
    /// </summary>
    public class ModelEnvironment
    {
        public bool PRD { get; set; }
        public string BASE_PATH_PRD { get; set; }
        public string BASE_PATH_UAT { get; set; }
        public string CREATE_PATH { get; set; }
        public string RETRIEVE_PATH { get; set; }
        public string UPDATE_PATH { get; set; }
        public string DELETE_PATH { get; set; }
    }

    public enum ObjetctModelEnvironment
    {
        BASE_PATH_PRD,
        BASE_PATH_UAT,
        CREATE_PATH,
        RETRIEVE_PATH,
        UPDATE_PATH,
        DELETE_PATH
    }
}
