/*
 * Abstract presenter base that requires an OnDestroy hook for teardown.
 */
using Java.Lang;


namespace QuavaTia.Droid.Modules.Core
{
    public abstract class BasePresenter
    {
        public abstract void OnDestroy();

    }
}
