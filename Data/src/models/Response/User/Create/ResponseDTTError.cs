/*
 * Mirrors ResponseDTT, but its untyped object member is named errors instead of data.
 */
namespace Data.models.Response.User.Create
{
    public class ResponseDTTError
    {
        public int code { get; set; }
        public string message { get; set; }
        public object errors { get; set; }
    }
}
