namespace Data.models.Response.User.Update
{
    /// <summary>
    /// Reply to sending the digital invoice confirmation e-mail, kept when
    /// Body.CodigoResultado is "1". Nothing reads its fields.
    /// </summary>
    public class VirtualInvoiceSendConfirmationEmailResponse
    {
    }
}
