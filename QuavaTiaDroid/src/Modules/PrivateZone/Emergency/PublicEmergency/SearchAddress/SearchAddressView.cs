/*
 * Drives the address search panel inside a host screen. It serves as the view of
 * SearchAddressPresenter and reports back to the host through ISearchAddressResultView. The search
 * button hands the work to the presenter, which calls back to show loading, results or the empty
 * message. Taps on a result or on the close icon hide the keyboard and notify the host. The
 * loading, content and empty panels are swapped by the Show methods, which track the last one
 * shown in currentView.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.SearchAddress
{
    public class SearchAddressView : ISearchAddressView
    {
        /// <summary>
        /// Callbacks the host implements: an address was chosen, the panel should close, and the
        /// soft keyboard should be hidden.
        /// </summary>
        public interface ISearchAddressResultView
        {
            void OnSearchAddreassResultClicked(Data.models.Response.Address.ResultadoString addressResult);
            void OnSearchAddreassCloseClicked();
            void HideKeyboard();
        }

        private SearchAddressPresenter presenter;
        private ISearchAddressResultView view;
        private Context context;
        /// <summary>
        /// Panel shown last by a Show method, or null before the first one. Both HideCurrentView
        /// overloads use it to hide the previous panel.
        /// </summary>
        private View currentView;

        private ImageView closeImageView;
        private EditText searchAddressEditText;
        private TextInputLayout searchAddressTextInputLayout;
        private Button searchAddressButton;

        private LinearLayout addressContentLinearLayout;
        private LinearLayout emptySearchLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        private RecyclerView.LayoutManager mLayoutManager;
        private RecyclerView searchAddressRecyclerView;
        private SearchAddressAdapter adapter;

        /// <summary>
        /// Views are bound first because the event wiring and the recycler setup use them. Creating
        /// the presenter last still works, because click handlers read the presenter field only
        /// when tapped.
        /// </summary>
        public SearchAddressView(Context context, View layoutView, ISearchAddressResultView view)
        {
            this.context = context;
            this.view = view;

            FindViews(layoutView);
            SetFieldEvents();
            SetUpRecyclerView();

            presenter = new SearchAddressPresenter(this);
        }

        internal void FindViews(View view)
        {
            searchAddressEditText = view.FindViewById<EditText>(Resource.Id.searchAddressTextInputEditText);
            searchAddressTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.searchAddressTextInputLayout);
            searchAddressButton = view.FindViewById<Button>(Resource.Id.searchAddressButton);

            addressContentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.addressContentLinearLayout);
            emptySearchLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emptySearchLinearLayout);
            loadingRedLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);

            searchAddressRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.searchAddressRecyclerView);
            closeImageView = view.FindViewById<ImageView>(Resource.Id.closeImageView);
        }

        internal void SetFieldEvents()
        {
            searchAddressButton.Click += (a, b) => { presenter.GetAddressByText(); };
            closeImageView.Click += (a, b) =>
            {
                view?.HideKeyboard();
                view?.OnSearchAddreassCloseClicked();
            };
        }

        /// <summary>
        /// Resets the panel for a new search: hides whichever panel was shown, empties the results
        /// and clears the input. currentView is kept, so the next Show call compares against the
        /// panel just hidden.
        /// </summary>
        public void StartSearchAddress()
        {
            HideCurrentView();
            adapter.SetAddressList(new List<Data.models.Response.Address.ResultadoString>());
            searchAddressEditText.Text = string.Empty;
        }
        internal void SetUpRecyclerView()
        {
            mLayoutManager = new LinearLayoutManager(context);
            searchAddressRecyclerView.SetLayoutManager(mLayoutManager);

            adapter = new SearchAddressAdapter();
            adapter.OnItemClicked += OnItemClicked;

            searchAddressRecyclerView.SetAdapter(adapter);
        }

        public void OnItemClicked(object sender, Data.models.Response.Address.ResultadoString addressResult)
        {
            view?.HideKeyboard();
            view?.OnSearchAddreassResultClicked(addressResult);
        }

        #region Util

        internal void HideCurrentView()
        {
            if (currentView != null)
            {
                currentView.Visibility = ViewStates.Gone;
            }
        }
        internal void HideCurrentView(View newView)
        {
            // Skips the hide when the new panel is already current. For example, after two empty
            // searches in a row, ShowSearchEmpty has just made the panel visible and would
            // otherwise hide it again.
            if (currentView != null && newView != currentView)
            {
                currentView.Visibility = ViewStates.Gone;
            }
        }

        #endregion

        #region ISearchAddressView

        public string GetSearchInput()
        {
            return searchAddressEditText.Text;
        }

        public void SetAddressResult(List<Data.models.Response.Address.ResultadoString> adressResult)
        {
            adapter.SetAddressList(adressResult);
        }

        public void HideKeyboard()
        {
            // The presenter asks this view to hide the keyboard, and the request is forwarded to
            // the host.
            view?.HideKeyboard();
        }

        public void ShowLoading()
        {
            // Each Show method makes its panel visible, then hides the previous panel, then
            // records the new one as current.
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(loadingRedLinearLayout);
            currentView = loadingRedLinearLayout;
        }
        public void ShowSearchContent()
        {
            addressContentLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(addressContentLinearLayout);
            currentView = addressContentLinearLayout;
        }
        public void ShowSearchEmpty()
        {
            emptySearchLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(emptySearchLinearLayout);
            currentView = emptySearchLinearLayout;
        }

        #endregion

        public void OnDestroy()
        {
            presenter.OnDestroy();
        }
    }
}
