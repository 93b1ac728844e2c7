namespace Data.models.Response.Agreement.Retrieve
{
    /// <summary>
    /// Simulation reply read for the "CH" origin system.
    /// </summary>
    public class AgreementSimulationResponseCL
    {
        public AgreementSimulationBodyCL Body { get; set; }
    }

    /// <summary>
    /// Only a CodigoEmpresa of "CL13" is handled as a CL reply; CodigoResultado "0" is its success.
    /// </summary>
    public class AgreementSimulationBodyCL
    {
        public string CodigoEmpresa { get; set; }
        public string CodigoResultado { get; set; }
    }
}
