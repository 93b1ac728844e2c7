/*
 * Fragment shown when there are no historical payments, with a button that leads back to the
 * resume screen. A click goes to NoPaymentPresenter, which calls back into the fragment's
 * NavigateToResume, and that call is forwarded to the host activity, captured in OnAttach if it
 * implements IHistoricalPaymentView. The presenter holds the fragment weakly and ignores clicks
 * once its reference is cleared.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Payment.Retrieve;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using System;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment.NoPaymentFound
{
    public class NoPaymentFoundFragment : BaseFragment, INoPaymentFragmentView
    {
        /// <summary>
        /// Public string constants for other code to use; they are not used in this file.
        /// </summary>
        public const string TAG          = "NoPaymentsFragment";
        public const string EXTRA_DATA   = "DATA";

        private IHistoricalPaymentView parentView;
        private NoPaymentPresenter noPaymentsPresenter;

        private Button resumeButton;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_empty_historical_payment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            noPaymentsPresenter = new NoPaymentPresenter(this);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            SetFieldsEvents();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // A host that does not implement IHistoricalPaymentView leaves parentView null.
            if (context is IHistoricalPaymentView)
            {
                this.parentView = context as IHistoricalPaymentView;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Cleared on detach so the fragment does not keep the activity reachable.
            this.parentView = null;
        }

        public override void FindViews(View view)
        {
            // resumeButton must be assigned here before OnViewCreated runs, because
            // SetFieldsEvents dereferences it there.
            resumeButton = view.FindViewById<Button>(Resource.Id.btn_resume);
        }

        private void SetFieldsEvents()
        {
            // The click goes through the presenter instead of straight to the host, keeping
            // navigation decisions out of the fragment.
            resumeButton.Click += (a, b) => noPaymentsPresenter.OnResumeButtonClicked();
        }

        public void NavigateToResume()
        {
            // parentView is null when the host does not implement the interface or after detach,
            // and then this call throws a NullReferenceException.
            parentView.NavigateToResume();
        }
    }

    public class NoPaymentPresenter : BasePresenter
    {
        private WeakReference<INoPaymentFragmentView> weakView;

        private INoPaymentFragmentView View
        {
            get
            {
                if (weakView != null && weakView.TryGetTarget(out var target))
                {
                    return target;
                }
                return null;
            }
        }

        public NoPaymentPresenter(INoPaymentFragmentView paymentsView)
        {
            this.weakView = new WeakReference<INoPaymentFragmentView>(paymentsView);
        }

        public override void OnDestroy()
        {
            this.weakView = null;
        }

        public void OnResumeButtonClicked()
        {
            // Does nothing once OnDestroy has cleared the weak reference or the fragment has been
            // collected.
            View?.NavigateToResume();
        }
    }
}
