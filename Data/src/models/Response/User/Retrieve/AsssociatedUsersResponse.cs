namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// Associated users reply, kept when Body.CodigoResultado is "0". Nothing reads its fields.
    /// </summary>
    public class AsssociatedUsersResponse
    {
    }
}
