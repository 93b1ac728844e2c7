/*
 * Passes retry taps from an internet error screen to its view. The view is held only weakly, so
 * the presenter does not keep it alive. After OnDestroy or collection, taps do nothing.
 */
using QuavaTia.Droid.Modules.Core;
using System;

namespace QuavaTia.Droid.Modules.Commons.InternetError
{
    public class InternetErrorPresenter : BasePresenter
    {
        private WeakReference<IInternetErrorFragmentView> weakView;
        private IInternetErrorFragmentView View { get => weakView is null || !weakView.TryGetTarget(out var view) ? null : view; }
        public InternetErrorPresenter(IInternetErrorFragmentView internetErrorView) => weakView = new(internetErrorView);
        public override void OnDestroy() => weakView = null;
        public void OnRetryButtonClicked() => View?.Retry();
    }
}
