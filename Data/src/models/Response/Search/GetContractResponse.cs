namespace Data.models.Response.Search
{
    /// <summary>
    /// Contract lookup reply, kept when Body.result is "000". Nothing reads its fields.
    /// </summary>
    public class GetContractResponse
    {
    }
}
