/*
 * Holds the self-reading service's base paths and the paths of its two GET, two PUT and one POST
 * calls. Each string property has an enum member of the same name, and PRD has none.
 */
namespace Data.models.Environment
{
    /// <summary>
    /// Paths of the meter self-reading service; ServiceBase.getURLServicesSelfReading puts the
    /// host in front.
    /// </summary>
    public class ModelEnvironmentSelfReading
    {
        public bool PRD { get; set; }
        public string BASE_PATH_PRD { get; set; }
        public string BASE_PATH_UAT { get; set; }
        public string GET1_PATH { get; set; }
        public string GET2_PATH { get; set; }
        public string PUT1_PATH { get; set; }
        public string PUT2_PATH { get; set; }
        public string POST_PATH { get; set; }
    }

    public enum ObjetctModelEnvironmentSelfReading
    {
        BASE_PATH_PRD,
        BASE_PATH_UAT,
        GET1_PATH,
        GET2_PATH,
        PUT1_PATH,
        PUT2_PATH,
        POST_PATH
    }
}
