/*
 * Serves as a general envelope with an integer code, message text, and data typed as object, so
 * any payload fits.
 */
namespace Data.models.Response.User.Create
{
    public class ResponseDTT
    {
        public int code { get; set; }
        public string message { get; set; }
        public object data { get; set; }
    }
}
