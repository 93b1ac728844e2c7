/*
 * Holds a single string identifier, evvanixId, and no other state.
 */
namespace Data.models.Response.User.Create
{
    public class NewAccountResponseDTT
    {
        public string evvanixId { get; set; }
    }
}
