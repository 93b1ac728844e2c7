/*
 * Wraps the address body with the general Header type rather than AddressesByComunaHeader.
 */
namespace Data.models.Response.Client
{
    public class AddressesByComunaResponse
    {
        public AddressesByComunaBody Body { get; set; }

        public Header Header { get; set; }

    }
}
