namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Agreement options reply; the delegate hands back its Body and uses DescripcionResultado as
    /// the message.
    /// </summary>
    public class OptionsAgreementResponse
    {
        public ResponseBody Body { get; set; }
    }
}
