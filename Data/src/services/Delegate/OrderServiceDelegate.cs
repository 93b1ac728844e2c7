using Data.services.Base;

namespace Data.services.Delegate
{
    /// <summary>
    /// Orders service. Only its type is used (the token cache in ServiceDataManager and the
    /// routing in ServicesConstants); nothing calls an operation on it.
    /// </summary>
    public sealed class OrderServiceDelegate : ServiceBase<OrderServiceDelegate>
    {
        private OrderServiceDelegate()
        {
        }
    }
}
