/*
 * Shows one year's payments as a vertical list inside the payments pager. NewInstance stores a tab
 * position in the fragment arguments; OnViewCreated reads it back and passes it to a presenter.
 * The presenter then calls either SetUpAdapter with that year's payments or SetUpAdapterEmpty to
 * show the no-info image and label.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Home;
using Data.models.Response.Payment.Retrieve;
using System.Collections.Generic;
using System.Linq;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public class HistoricalPaymentFragment : Modules.Core.BaseFragment, IHistoricalPaymentFragmentView
    {
        /// <summary>
        /// The position goes into Arguments rather than a field, so it is still available when
        /// Android recreates the fragment.
        /// </summary>
        public static HistoricalPaymentFragment NewInstance(int someInt)
        {
            var someFragment = new HistoricalPaymentFragment();
            var args = new Bundle();
            args.PutInt("position", someInt);

            someFragment.Arguments = args;
            return someFragment;
        }



        private RecyclerView historicalInvoicesRecyclerView;
        private HistoricalPaymentFragmentPresenter presenter;
        private RecyclerView.Adapter recyclerviewAdapter;
        private HistoricalListAdapter<GetHistoricalPaymentsListaPagos> historicalPaymentAdapter;

        private RecyclerView.LayoutManager recyclerViewLayoutManger;

        private TextView noInfoLabel;
        private LinearLayout linearInvoiceTable;
        private View divideTable;
        private ImageView noInfoImg;
        int position;

        public override void FindViews(View view)
        {
            historicalInvoicesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.historicalPaymentRecyclerView);
            linearInvoiceTable = view.FindViewById<LinearLayout>(Resource.Id.linear_historical_payment_table);
            noInfoLabel = view.FindViewById<TextView>(Resource.Id.no_info_label);
            noInfoImg = view.FindViewById<ImageView>(Resource.Id.no_info_img);
            divideTable = view.FindViewById<View>(Resource.Id.divide3);
            // The vertical layout manager is set here, before any adapter is attached in
            // SetUpAdapter.
            recyclerViewLayoutManger = new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false);
            historicalInvoicesRecyclerView.SetLayoutManager(recyclerViewLayoutManger);
        }

        public void HideLoadingDialog()
        {
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Defaults to 0 when the argument is missing; the presenter changes the view only for
            // positions 1 and 2.
            position = Arguments.GetInt("position", 0);
            presenter = new HistoricalPaymentFragmentPresenter(this);
            presenter.SetupData(position);
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_historical_payment_tablas;
        }

        /// <summary>
        /// Only the first entry's ListPayments is shown. The foreach needs that list to be
        /// non-null, which the presenter checks before calling. Items are copied into a
        /// HistoricalListAdapter, which the row adapter wraps.
        /// </summary>
        public void SetUpAdapter(IList<Data.models.Home.HistoricalPayments> invoiceList, string supplyNumber)
        {
            historicalPaymentAdapter = new HistoricalListAdapter<GetHistoricalPaymentsListaPagos>(Context);
            var invoices = invoiceList.FirstOrDefault()?.ListPayments;
            foreach (var item in invoices)
            {
                historicalPaymentAdapter.Add(item);
            }
            recyclerviewAdapter = new HistoricalPaymentRecyclerAdapter(historicalPaymentAdapter, supplyNumber);
            historicalInvoicesRecyclerView.SetAdapter(recyclerviewAdapter);
        }

        public void SetUpAdapterEmpty()
        {
            // Invisible, not Gone, so the hidden table and divider keep their layout space.
            linearInvoiceTable.Visibility = ViewStates.Invisible;
            noInfoImg.Visibility = ViewStates.Visible;
            noInfoLabel.Visibility = ViewStates.Visible;
            divideTable.Visibility = ViewStates.Invisible;

        }
    }
}
