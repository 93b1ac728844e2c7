/*
 * Realm-persisted local app state: a supplies-load date string, an onboarding-passed flag and the
 * principal supply number.
 */
using Realms;

namespace Data.models.ManageLocalData
{
    public class ManageLocalData : RealmObject
    {
        public string DateChargeSupplies { get; set; }

        public bool PassOnboarding { get; set; }

        public string PrincipalNumberSupply { get; set; }
    }
}
