/*
 * Carries only an idKey string, which is the sole input of this request.
 */
namespace Data.models.Request.Document.Oh.Retrieve
{
    public class BillingOnlineBodyCOL_Faro
    {
        public string idKey { get; set; }
    }
}
