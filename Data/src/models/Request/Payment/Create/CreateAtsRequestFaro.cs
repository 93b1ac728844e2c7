/*
 * Pairs the common Header with a CreateAtsBodyFaro. All of the body's fields are strings, so
 * FechaInicial and FechaFinal carry no enforced format and no check that one precedes the other.
 */
namespace Data.models.Request.Payment.Create
{
    public class CreateAtsRequestFaro
    {
        public Header Header { get; set; }
        public CreateAtsBodyFaro Body { get; set; }
    }

    public class CreateAtsBodyFaro
    {
        public string CodigoEmpresa { get; set; }
        public string CuentaContrato { get; set; }
        public string TipoObjetoBloqueo { get; set; }
        public string Proceso { get; set; }
        public string FechaInicial { get; set; }
        public string FechaFinal { get; set; }
        public string NumeroCaso { get; set; }
    }
}
