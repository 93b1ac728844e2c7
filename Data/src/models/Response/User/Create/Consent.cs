/*
 * Describes one consent item: identifier, group and its description, title, text and language. Two
 * flags record whether it is required and whether it was given.
 */
namespace Data.models.Response.User.Create
{
    public class Consent
    {
        public string Id { get; set; }
        public string Group { get; set; }
        public string GroupDescription { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Language { get; set; }
        public bool Required { get; set; }
        public bool Given { get; set; }
    }
}
