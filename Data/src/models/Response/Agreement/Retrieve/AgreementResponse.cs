namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Envelope of the agreement replies; T is the body type of the operation.
    /// </summary>
    public class AgreementResponse<T>
    {
        public T Body { get; set; }
    }
}
