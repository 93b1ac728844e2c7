/*
 * No properties are declared, so its JSON form is just {}.
 */
namespace Data.models.Request.User.Update
{
    public class SetImmobileRequest
    {
    }
}
