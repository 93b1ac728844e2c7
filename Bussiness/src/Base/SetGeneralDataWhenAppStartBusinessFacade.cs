/*
 * Business facade whose private constructor leaves the inherited Instance singleton as its only
 * access point.
 */
using Bussiness.Caching;

namespace Bussiness.Base
{
    public class SetGeneralDataWhenAppStartBusinessFacade : BusinessBase<SetGeneralDataWhenAppStartBusinessFacade>
    {
        private SetGeneralDataWhenAppStartBusinessFacade()
        {

        }
    }
}
