/*
 * Shows a filterable list of cases passed in as JSON and opens the detail screen for a tapped
 * case. NewInstance serializes the list into the fragment arguments, and OnViewCreated
 * deserializes it and hands it to CasesPresenter. The adapter always shows the presenter's
 * CaseListFiltered. Each change to the filter text asks the presenter to filter again, and the
 * presenter's results come back through UpdateCaseList and the show and hide methods.
 * OnCaseSelected forwards a position to the presenter, and NavigateToCaseDetail sends one case to
 * CaseDetailActivity, serialized again as JSON.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Case.Retrieve;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.CaseDetail;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases.Adapter;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases
{
    /// <summary>
    /// The user's cases with a filter text; a tap opens the case detail. The list comes in the
    /// CASES argument as JSON.
    /// </summary>
    public class CasesFragment : BaseFragment, ICasesFragmentView
    {
        private const string CASES = "CASES";

        private CasesPresenter presenter;
        private CasesAdapter adapter;

        private EditText casesFilterEditText;
        private RecyclerView casesRecyclerView;
        private LinearLayout emptyResultLinearLayout;

        public static CasesFragment NewInstance(List<CaseRetrieveListaSolicitud> cases)
        {
            var fragment = new CasesFragment();
            var arguments = new Bundle();
            // The list travels as a JSON string in the arguments bundle, which Android keeps when
            // it recreates the fragment. OnViewCreated reads it back.
            arguments.PutString(CASES, JsonConvert.SerializeObject(cases));
            fragment.Arguments = arguments;
            return fragment;
        }

        public override int ProvideLayoutId() => Resource.Layout.fragment_cases;

        public override void FindViews(View view)
        {
            casesFilterEditText = view.FindViewById<EditText>(Resource.Id.casesFilterEditText);
            casesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.casesRecyclerView);
            emptyResultLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emptyResultLinearLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new CasesPresenter(this);
            // Only NewInstance fills the CASES argument, so the fragment must be created through
            // it for this lookup to find the list.
            presenter.SetCaseList(JsonConvert.DeserializeObject<List<CaseRetrieveListaSolicitud>>(Arguments.GetString(CASES)));

            adapter = new CasesAdapter(this);
            // The adapter starts with the presenter's filtered list before any filter text has
            // been typed.
            adapter.Items = presenter.CaseListFiltered;
            casesRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            casesRecyclerView.SetAdapter(adapter);

            // Each keystroke triggers a new filter pass. OnFilterTextChanged receives no text;
            // GetFilter is the view method that exposes the current field value.
            casesFilterEditText.TextChanged += (sender, e) => presenter.OnFilterTextChanged();
        }

        public string GetFilter() => casesFilterEditText.Text;

        public void UpdateCaseList()
        {
            // Assigning Items again is how the adapter picks up a new filter result.
            adapter.Items = presenter.CaseListFiltered;
        }

        public void OnCaseSelected(int position)
        {
            presenter.OnCaseSelected(position);
        }

        public void NavigateToCaseDetail(CaseRetrieveListaSolicitud caseModel)
        {
            var intent = new Intent(Context, typeof(CaseDetailActivity));
            // The chosen case is serialized to JSON and put under CaseDetailActivity.DATA_EXTRA.
            intent.PutExtra(CaseDetailActivity.DATA_EXTRA, JsonConvert.SerializeObject(caseModel));
            StartActivity(intent);
        }

        /// <summary>
        /// The empty message and the list are toggled by separate calls. One filter result
        /// therefore needs both a list call and a message call to keep the two consistent.
        /// </summary>
        public void ShowEmptyResultMessage()
        {
            emptyResultLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideEmptyResultMessage()
        {
            emptyResultLinearLayout.Visibility = ViewStates.Gone;
        }

        public void HideCaseList()
        {
            casesRecyclerView.Visibility = ViewStates.Gone;
        }

        public void ShowCaseList()
        {
            casesRecyclerView.Visibility = ViewStates.Visible;
        }

        public override void OnDestroy()
        {
            // The null-conditional call covers a fragment that is destroyed before OnViewCreated
            // has created the presenter.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
