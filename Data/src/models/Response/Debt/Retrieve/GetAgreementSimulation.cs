/*
 * Holds a parsed agreement-simulation reply: a Header and a Body with a result code, a description
 * and two lists, one of initial-payment entries and one of instalment-plan entries. Every amount
 * and count is a string, so callers must parse it before doing arithmetic.
 */
using System.Collections.Generic;

namespace Data.models.Response.Debt.Retrieve
{
    public class GetAgreementSimulationResponseCOL
    {
        public Header Header { get; set; }
        public GetAgreementSimulationBodyCOL Body { get; set; }
    }

    public class GetAgreementSimulationBodyCOL
    {
        public string CodigoResultado { get; set; }


        public string DescripcionResultado { get; set; }

        /// <summary>
        /// Stays null when the payload omits it, because no empty list is created.
        /// </summary>
        public IList<DatosCuotaInicial> CuotaInicial { get; set; }

        public IList<DatosPlanCuotas> PlanCuota { get; set; }

    }

    public class DatosCuotaInicial
    {
        public string Total { get; set; }
        public string NumeroCuotas { get; set; }
    }

    public class DatosPlanCuotas
    {

        public string ValorCuota { get; set; }

        public string InteresConvenio { get; set; }

        public string MontoTotal { get; set; }

    }

}
