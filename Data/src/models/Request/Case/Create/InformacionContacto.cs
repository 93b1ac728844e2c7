/*
 * Holds only the contact's document number, nested in the case bodies.
 */
namespace Data.models.Request.Case.Create
{
    public class InformacionContacto
    {
        public string NumeroDocumento { get; set; }
    }
}
