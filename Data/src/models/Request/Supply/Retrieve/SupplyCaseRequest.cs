/*
 * Pairs Header with a SupplyCaseBody. Unlike its sibling bodies, its keys are English: CountryCode
 * and ContractNumber.
 */
namespace Data.models.Request.Supply.Retrieve
{
    public class SupplyCaseRequest
    {
        public Header Header { get; set; }
        public SupplyCaseBody Body { get; set; }
    }

    public class SupplyCaseBody
    {
        public string CountryCode { get; set; }
        public string ContractNumber { get; set; }
    }
}
