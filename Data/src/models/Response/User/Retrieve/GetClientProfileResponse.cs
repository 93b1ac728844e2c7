namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// Client profile reply of the User.Retrieve overload, kept when Body.CodigoResultado is "00".
    /// Not the SearchClient.GetClientProfile type of the same name. Nothing reads its fields.
    /// </summary>
    public class GetClientProfileResponse
    {
    }
}
