namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Body of a simulation reply whose result code is "OK" or "ERR000". Nothing reads its fields.
    /// </summary>
    public class AgreementSimulationResponse
    {
    }
}
