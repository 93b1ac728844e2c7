/*
 * Shows one year's invoice list inside the past-invoices pager. NewInstance stores a tab position
 * in the fragment's arguments, and OnViewCreated reads it back and hands it to
 * HistoricalInvoicesFragmentPresenter. The presenter filters the stored invoices by year and calls
 * SetUpAdapter. SetUpAdapter either fills a RecyclerView through HistoricalInvoicesRecyclerAdapter
 * or switches the layout to its no-information state. Both paths use the views looked up in
 * FindViews, so that lookup must run first.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Invoice.Retrieve;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices.Pager;
using System.Collections.Generic;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public class HistoricalInvoicesFragment : BaseFragment, IHistoricalInvoicesFragmentView
    {
        #region Components
        private RecyclerView historicalInvoicesRecyclerView;
        #endregion

        #region Presenter
        private HistoricalInvoicesFragmentPresenter presenter;
        #endregion

        #region Attributes
        private RecyclerView.Adapter recyclerviewAdapter;
        private HistoricalListAdapter<GetHistoricalInvoicesListaFacturaFaro> historicalInvoiceAdapter;
        private RecyclerView.LayoutManager recyclerViewLayoutManger;
        private TextView noInfoLabel;
        private TextView firstColumn;
        private TextView secondColumn;
        private TextView thirdColumn;
        private TextView fourthColumn;
        private View divideTable;
        private ImageView noInfoImg;
        private int position;

        public override void FindViews(View view)
        {
            historicalInvoicesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rv_historical_invoices_list);
            noInfoLabel = view.FindViewById<TextView>(Resource.Id.noInfoLabel);
            firstColumn = view.FindViewById<TextView>(Resource.Id.firstColumn);
            secondColumn = view.FindViewById<TextView>(Resource.Id.secondColumn);
            thirdColumn = view.FindViewById<TextView>(Resource.Id.thirdColumn);
            fourthColumn = view.FindViewById<TextView>(Resource.Id.fourthColumn);
            noInfoImg = view.FindViewById<ImageView>(Resource.Id.noInfoImg);
            divideTable = view.FindViewById<View>(Resource.Id.divideTable);

            // A vertical, non-reversed linear layout, so invoices are listed top to bottom.
            recyclerViewLayoutManger = new LinearLayoutManager(this.Context, LinearLayoutManager.Vertical, false);
            historicalInvoicesRecyclerView.SetLayoutManager(recyclerViewLayoutManger);
        }
        #endregion

        /// <summary>
        /// The position goes into Bundle arguments, so it is restored when the fragment is
        /// recreated; the pager adapter passes 1 or 2.
        /// </summary>
        public static HistoricalInvoicesFragment NewInstance(int someInt)
        {
            var historicalInvoicesFragment = new HistoricalInvoicesFragment();
            var bundle = new Bundle();
            bundle.PutInt("position", someInt);
            historicalInvoicesFragment.Arguments = bundle;
            return historicalInvoicesFragment;
        }

        public void HideLoadingDialog()
        {
        }

        public void NavigateToHome()
        {
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // A missing argument gives 0, for which the presenter sets nothing up.
            position = Arguments.GetInt("position", 0);

            presenter = new HistoricalInvoicesFragmentPresenter(this);
            presenter.SetupData(position);
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.inf_sum_historic_invoice_inner_layout;
        }

        public void SetUpAdapter(IList<HistoricalInvoicesFaro> invoiceList, string supplyNumber)
        {
            historicalInvoiceAdapter = new HistoricalListAdapter<GetHistoricalInvoicesListaFacturaFaro>(this.Context);

            // Only the first matching year entry is used; any later entries passed in are ignored.
            IList<GetHistoricalInvoicesListaFacturaFaro> ListInvoices = invoiceList.FirstOrDefault()?.ListInvoices;

            // A null or empty invoice list shows the no-information state and returns before any
            // adapter is attached.
            if (ListInvoices != null)
            {
                if (ListInvoices.Count == 0)
                {
                    ShowNoInfo();
                    return;
                }

                foreach (GetHistoricalInvoicesListaFacturaFaro item in ListInvoices)
                {
                    historicalInvoiceAdapter.Add(item);
                }
            }
            else
            {
                ShowNoInfo();
                return;
            }

            // An adapter is attached only here, after at least one invoice has been copied in.
            recyclerviewAdapter = new HistoricalInvoicesRecyclerAdapter(historicalInvoiceAdapter, supplyNumber);

            historicalInvoicesRecyclerView.SetAdapter(recyclerviewAdapter);
        }

        /// <summary>
        /// Column headers become Invisible and keep their space, while the divider becomes Gone and
        /// frees its space.
        /// </summary>
        public void ShowNoInfo()
        {
           noInfoLabel.Visibility = ViewStates.Visible;
            noInfoImg.Visibility = ViewStates.Visible;
            firstColumn.Visibility = ViewStates.Invisible;
            secondColumn.Visibility = ViewStates.Invisible;
            thirdColumn.Visibility = ViewStates.Invisible;
            fourthColumn.Visibility = ViewStates.Invisible;
            divideTable.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Undoes ShowNoInfo, restoring the headers and divider and hiding the message and image.
        /// </summary>
        public void HideNoInfo()
        {
            noInfoLabel.Visibility = ViewStates.Invisible;
            noInfoImg.Visibility = ViewStates.Invisible;
            firstColumn.Visibility = ViewStates.Visible;
            secondColumn.Visibility = ViewStates.Visible;
            thirdColumn.Visibility = ViewStates.Visible;
            fourthColumn.Visibility = ViewStates.Visible;
            divideTable.Visibility = ViewStates.Visible;
        }
    }
}
