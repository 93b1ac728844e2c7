namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Instalment plan of an agreement option. Only named as a field type; nothing reads it.
    /// </summary>
    public class InstallmentPlan
    {
    }
}
