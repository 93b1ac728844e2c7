namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// Credential check reply, kept when Body.CodigoResultado is "0". Nothing reads its fields.
    /// </summary>
    public class CheckCredentialResponse
    {
    }
}
