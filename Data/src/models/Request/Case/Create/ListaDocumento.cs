/*
 * One attachment of a case: its type and the attached file, as strings.
 */
namespace Data.models.Request.Case.Create
{
    public class ListaDocumento
    {
        public string Tipo { get; set; }
        public string ArchivoAdjunto { get; set; }
    }
}
