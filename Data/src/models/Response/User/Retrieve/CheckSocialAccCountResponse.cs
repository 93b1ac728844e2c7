namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// Social account check reply, kept when Body.CodigoResultado is "0". Nothing reads its fields.
    /// </summary>
    public class CheckSocialAccCountResponse
    {
    }
}
