using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.Commons.Supplies
{
    /// <summary>
    /// Supply picker shared by the private screens that first ask for a supply (agreements, ATS,
    /// power failure, contact form). The chosen supply goes to the host activity through
    /// ISupplyCallback. The host may pass a subtitle in the TITLE argument.
    /// </summary>
    public class SuppliesFragment : BaseFragment, ISuppliesFragmentView
    {
        /// <summary>
        /// Argument key for the subtitle. Arguments survive recreation, so the subtitle does too.
        /// </summary>
        public const string TITLE = "TITLE";

        private SuppliesPresenter presenter;
        private SuppliesAdapter adapter;
        private GenericDialog genericDialog;

        private TextView suppliesSubtitleTextView;
        private EditText suppliesFilterEditText;
        private RecyclerView suppliesRecyclerView;
        private LinearLayout loadingRedLinearLayout;
        private LinearLayout emptyResultLinearLayout;
        private Button addSupplyButton;

        /// <summary>
        /// A null or empty title keeps the layout's own subtitle.
        /// </summary>
        public static SuppliesFragment NewInstance(string title)
        {
            var fragment = new SuppliesFragment();
            var arguments = new Bundle();
            arguments.PutString(TITLE, title);
            fragment.Arguments = arguments;
            return fragment;
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_supplies;
        }

        public override void FindViews(View view)
        {
            suppliesSubtitleTextView = view.FindViewById<TextView>(Resource.Id.suppliesSubtitleTextView);
            suppliesFilterEditText = view.FindViewById<EditText>(Resource.Id.suppliesFilterEditText);
            suppliesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvViewListSupply);
            loadingRedLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            emptyResultLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emptyResultLinearLayout);
            addSupplyButton = view.FindViewById<Button>(Resource.Id.addSupplyButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter and adapter are built before OnResume, which loads the list through
            // the presenter.
            presenter = new SuppliesPresenter(this);
            adapter = new SuppliesAdapter(this);
            suppliesRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            suppliesRecyclerView.SetAdapter(adapter);
            // Starts with the generic failure text. Each Show*Error method sets its own message
            // before showing.
            genericDialog = new GenericDialog(Activity, Resources.GetString(Resource.String.generic_request_fail_dialog_text));
            SetTitle();

            // Every keystroke refilters. The presenter reads the text back through GetFilter.
            suppliesFilterEditText.TextChanged += (sender, e) => presenter.FilterSupplies();
            addSupplyButton.Click += (sender, e) => NavigateToListSupply();
        }

        /// <summary>
        /// Loaded on every return, so supplies added from the add form show at once.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            presenter.LoadSupplies();
        }

        public void SetTitle()
        {
            string title = Arguments?.GetString(TITLE);
            // An empty title leaves the layout text as it is.
            if (!string.IsNullOrEmpty(title))
            {
                suppliesSubtitleTextView.Text = title;
            }
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            presenter.OnSupplySelected(supply);
        }

        /// <summary>
        /// A long press chooses the supply as a tap on its button does.
        /// </summary>
        public void OnSupplyLongSelected(ListaSuministro listaSuministro)
        {
            presenter.OnSupplySelected(listaSuministro);
        }

        public void NavigateToParent(ListaSuministro supply)
        {
            // A host without ISupplyCallback gets nothing, and the choice is dropped.
            if (Activity is ISupplyCallback callback)
                callback.OnSupplySelected(supply);
        }

        public void ShowSuppliesList()
        {
            suppliesRecyclerView.Visibility = ViewStates.Visible;
        }

        public void HideSuppliesList()
        {
            suppliesRecyclerView.Visibility = ViewStates.Gone;
        }

        public void SuppliesList(List<ListaSuministro> suppliesList)
        {
            // Replaces the adapter's list. A null list shows as empty.
            adapter.SetItems(suppliesList);
        }

        public void UpdateSuppliesList()
        {
            // Redraws the list the adapter already holds, for changes made in place to that list.
            adapter.NotifyDataSetChanged();
        }

        public string GetFilter()
        {
            // Raw text, neither trimmed nor null-checked here.
            return suppliesFilterEditText.Text;
        }

        public void ShowEmptyResultMessage()
        {
            emptyResultLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideEmptyResultMessage()
        {
            emptyResultLinearLayout.Visibility = ViewStates.Gone;
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void ShowSystemError()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.generic_no_internet_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.error_invalid_data));
            genericDialog.ShowDialog();
        }

        public void NavigateToResume()
        {
            var intent = new Intent(Context, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            // Unlike PreviousPaymentsErrorFragment, the host activity is not finished here.
            StartActivity(intent);
        }

        public void NavigateToListSupply()
        {
            StartActivity(new Intent(Context, typeof(AddSupplyActivity)));
        }

        public override void OnDestroy()
        {
            // Null when OnViewCreated never ran.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
