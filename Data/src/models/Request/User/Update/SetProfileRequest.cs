/*
 * Header and Body envelope that wraps SetProfileBody for a profile update.
 */
namespace Data.models.Request.User.Update
{
    public class SetProfileRequest
    {
        public Header Header { get; set; }
        public SetProfileBody Body { get; set; }
    }
}
