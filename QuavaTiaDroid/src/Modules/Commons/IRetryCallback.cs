/*
 * Single-method callback: implementers provide Retry, which takes no arguments and returns
 * nothing.
 */
namespace QuavaTia.Droid.Modules.Commons
{
    public interface IRetryCallback
    {
        void Retry();
    }
}
