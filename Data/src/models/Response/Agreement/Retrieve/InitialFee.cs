namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Initial payment of an agreement option. Only named as a field type; nothing reads it.
    /// </summary>
    public class InitialFee
    {
    }
}
