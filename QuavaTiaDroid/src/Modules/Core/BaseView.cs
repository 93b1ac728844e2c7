/*
 * Abstract view base that, like BasePresenter, requires an OnDestroy override.
 */
using Java.Lang;


namespace QuavaTia.Droid.Modules.Core
{
    public abstract class BaseView
    {
        public abstract void OnDestroy();

    }
}
