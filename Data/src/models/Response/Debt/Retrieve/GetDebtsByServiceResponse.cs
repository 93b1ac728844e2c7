/*
 * Defines two parallel shapes of the debts-by-service response. The plain classes hold a List of
 * GetDebtsByServiceList. The Faro variants derive from RealmObject, so the response, its body and
 * its account list can all be stored in Realm together.
 */
using Realms;
using System.Collections.Generic;

namespace Data.models.Response.Debt.Retrieve
{
    public class GetDebtsByServiceResponse
    {
        public Header Header { get; set; }
        public GetDebtsByServiceResponseBody Body { get; set; }
    }

    public class GetDebtsByServiceResponseFaro : RealmObject
    {
        [PreserveAttribute]
        public Header Header { get; set; }
        [PreserveAttribute]
        public GetDebtsByServiceResponseBodyFaro Body { get; set; }
    }

    public class GetDebtsByServiceResponseBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string PropietarioSuministro { get; set; }
        public List<GetDebtsByServiceList> ServiciosLista { get; set; }
    }

    public class GetDebtsByServiceResponseBodyFaro : RealmObject
    {
        [PreserveAttribute]
        public string CodigoEmpresa { get; set; }
        [PreserveAttribute]
        public string CodigoResultado { get; set; }
        [PreserveAttribute]
        public IList<GetDebtsByServiceListFaro> CuentasContrato { get; } = new List<GetDebtsByServiceListFaro>();
        [PreserveAttribute]
        public string DescripcionResultado { get; set; }
    }
}
