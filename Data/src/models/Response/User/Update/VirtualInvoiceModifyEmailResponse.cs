namespace Data.models.Response.User.Update
{
    /// <summary>
    /// Reply to changing the digital invoice e-mail, kept when
    /// Body.CodigoResultado is "1". Nothing reads its fields.
    /// </summary>
    public class VirtualInvoiceModifyEmailResponse
    {
    }
}
