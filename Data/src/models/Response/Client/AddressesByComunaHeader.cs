/*
 * Carries only a request identifier, as the header of an address lookup.
 */
namespace Data.models.Response.Client
{
    public class AddressesByComunaHeader
    {
        public string IdPeticion { get; set; }
       
    }
}
