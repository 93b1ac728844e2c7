/*
 * Carries a case number with its new Estado and Subestado, plus the Canal.
 */
namespace Data.models.Request.Case.Update
{
    public class CaseUpdateBody
    {
        public string Canal { get; set; }
        public string NumeroCaso { get; set; }
        public string Estado { get; set; }
        public string Subestado { get; set; }
    }
}
