/*
 * Hosts the request-status flow. OnCreate wires the toolbar and starts
 * CasesStatusPresenter.GetCases, and the presenter answers with one of the Show...View methods.
 * Each of those methods builds a fragment and passes it to ShowFragment, which keeps
 * activeFragment pointing at the fragment on screen so the next outcome replaces it. Retry, from
 * IRetryCallback, runs the whole load again, so a retry can swap the error fragment for the list
 * or the empty state. The presenter shows and hides the loader overlay around each request.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Response.Case.Retrieve;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Commons.GeneralError;
using QuavaTia.Droid.Modules.Commons.InternetError;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.NoCasesFound;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus
{
    /// <summary>
    /// Status of the user's requests. One fragment at a time shows the outcome: the case list,
    /// none found, no internet or service unavailable; the error states retry the load. Portrait
    /// only.
    /// </summary>
    [Activity(Label = "CasesStatusActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CasesStatusActivity : BaseActivity, ICasesStatusActivityView, IRetryCallback
    {
        private CasesStatusPresenter presenter;
        /// <summary>
        /// Holds the fragment currently in cases_status_fragment. It is null until the first
        /// outcome arrives, and only ShowFragment sets it.
        /// </summary>
        private Fragment activeFragment;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        public override int ProvideLayoutId() => Resource.Layout.activity_cases_status;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);

            titleTextView.Text = GetString(Resource.String.cases_status_title);
            // Makes the back control visible. Its tap goes through the presenter, which calls
            // GoBack, and GoBack finishes the activity.
            backLinearLayout.Visibility = ViewStates.Visible;

            presenter = new CasesStatusPresenter(this);
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            // The load starts on every OnCreate, so a recreated activity requests the cases again.
            presenter.GetCases();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The analytics screen event is sent on every resume, not only the first one.
            SendAnalyticsScreen(this, "Estado de solicitudes");
        }

        public void ShowCasesView(List<CaseRetrieveListaSolicitud> cases)
        {
            ShowFragment(CasesFragment.NewInstance(cases));
        }

        public void ShowNoCasesFoundView()
        {
            ShowFragment(new NoCasesFoundFragment());
        }

        public void ShowNoInternetView()
        {
            ShowFragment(new InternetErrorFragment());
        }

        public void ShowUnavailableView()
        {
            ShowFragment(new GeneralErrorFragment());
        }

        /// <summary>
        /// The new fragment replaces the one shown before in one transaction.
        /// </summary>
        private void ShowFragment(Fragment fragment)
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            if (activeFragment != null)
            {
                // Removing the previous fragment in the same transaction leaves one outcome in the
                // container. Without this step a retry would add a new fragment on top of the old
                // one.
                transaction.Remove(activeFragment);
            }
            // The tag is the fragment's class name, for example "CasesFragment".
            transaction.Add(Resource.Id.cases_status_fragment, fragment, fragment.GetType().Name);
            transaction.Commit();
            activeFragment = fragment;
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop closes the activities above an existing HomeActivity in the task, and
            // Finish closes this screen as well.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void GoBack()
        {
            Finish();
        }

        public void Retry()
        {
            // Repeats the full load, loader included. The result replaces whichever fragment is
            // showing.
            presenter.GetCases();
        }

        protected override void OnDestroy()
        {
            // Clearing the presenter's view means a request still running after the activity
            // closes makes none of its view calls.
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
