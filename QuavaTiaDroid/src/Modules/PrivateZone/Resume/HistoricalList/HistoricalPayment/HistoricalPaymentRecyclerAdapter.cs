/*
 * RecyclerView adapter for the historical payment list: each row shows a payment's date, its
 * formatted amount and a detail link. Rows read items and the count from a HistoricalListAdapter,
 * which also supplies the Context used for resources and for starting activities. Tapping a row's
 * detail link sends an analytics event and opens DetailHistoricalPaymentActivity, with that
 * payment's document class, amount, date and collecting entity passed as extras.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Response.Payment.Retrieve;
using QuavaTia.Droid.Modules.Utils;
using System;
using QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment.DetailPayment;
using QuavaTia.Droid.Modules.Analytics;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public class HistoricalPaymentRecyclerAdapter : RecyclerView.Adapter
    {
        private HistoricalListAdapter<GetHistoricalPaymentsListaPagos> ListHistoricalPayments;
        private readonly Context context;
        private LoadingDialog loadingDialog;
        private string supplyNumber;
        
        public HistoricalPaymentRecyclerAdapter(HistoricalListAdapter<GetHistoricalPaymentsListaPagos> data, string supplyNumber)
        {
            // The context is taken from the data wrapper, so data must be non-null and carry a
            // context before the LoadingDialog below is built.
            this.ListHistoricalPayments = data;
            this.context = data.context;
            this.loadingDialog = new LoadingDialog(this.context);
            this.supplyNumber = supplyNumber;
            // Asks any attached RecyclerView to re-read ItemCount and rebind.
            this.NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The row is inflated with attachToRoot false, because the RecyclerView attaches it
            // itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_historical_payment, parent, false);
            TextView txtDate = itemView.FindViewById<TextView>(Resource.Id.item_historical_txt_date);
            TextView txtAmount = itemView.FindViewById<TextView>(Resource.Id.item_historical_txt_amount);
            TextView buttonDetail = itemView.FindViewById<TextView>(Resource.Id.item_historical_button_detail);

            // The row's views are looked up once here and kept in the holder, so binding does not
            // call FindViewById again.
            MyView view = new MyView(itemView) { mtxtDate = txtDate, mtxtAmount = txtAmount, mbuttonDetail = buttonDetail };

            return view;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            Android.Content.Res.Resources resources = this.context.Resources;
            MyView myHolder = holder as MyView;

            // Shows only the first five characters of FechaPago; a shorter value makes Substring
            // throw.
            myHolder.mtxtDate.Text            = ListHistoricalPayments[position].FechaPago.Substring(0, 5);
            // Same amount formatting as the detail screen: integer digits only, then
            // FormattedAmount, with "$" prepended.
            myHolder.mtxtAmount.Text          = "$" + ValidationUtility.FormattedAmount(ValidationUtility.ReturnStringValueOnlyInteger(ListHistoricalPayments[position].Monto));
            myHolder.mtxtAmount.SetTypeface(null, TypefaceStyle.Bold);
            myHolder.mbuttonDetail.Text       = resources.GetString(Resource.String.history_payment_detail);
            myHolder.mbuttonDetail.SetTextColor(context.GetColorStateList(Resource.Color.blackColor_45));
            myHolder.mtxtDate.Gravity         = GravityFlags.CenterHorizontal;
            myHolder.mtxtAmount.Gravity       = GravityFlags.CenterHorizontal;
            myHolder.mbuttonDetail.Gravity    = GravityFlags.CenterHorizontal;

            // Recycled holders keep their previous handler, so it is removed before a new one is
            // attached; otherwise one tap would open the detail screen once for each earlier bind.
            if (myHolder.detailClick != null)
                myHolder.mbuttonDetail.Click -= myHolder.detailClick;
            // The lambda captures position at bind time; the keys below are the ones
            // DetailHistoricalPaymentActivity reads in OnCreate.
            myHolder.detailClick = delegate {
                AnalyticsAndroid.SendEvent("Pagos", "Tap", "Detalle");
                string numberInvoice = ListHistoricalPayments[position].NumeroFactura;
                Bundle bundle = new Bundle();
                Intent intent = new Intent(context, typeof(DetailHistoricalPaymentActivity));
                intent.PutExtra("typeDocumentDetail", ListHistoricalPayments[position].ClaseDocumento);
                intent.PutExtra("amountDetail", ListHistoricalPayments[position].Monto);
                intent.PutExtra("dateDetail", ListHistoricalPayments[position].FechaPago);
                intent.PutExtra("payPlaceDetail", ListHistoricalPayments[position].EntidadRecaudadora);
                context.StartActivity(intent);
            };
            myHolder.mbuttonDetail.Click += myHolder.detailClick;

        }

        /// <summary>
        /// Holder that keeps a row's views and the click handler currently attached to its detail
        /// link, so the next bind can detach that handler.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public TextView mtxtDate { get; set; }
            public TextView mtxtAmount { get; set; }
            public TextView mtxtPlaceOfPayment { get; set; }
            public TextView mbuttonDetail { get; set; }
            public EventHandler detailClick { get; set; }

            public MyView(View view) : base(view)
            {

            }
        }

        public override int ItemCount
        {
            // The count comes straight from the wrapper, so it always matches the indexes used in
            // OnBindViewHolder.
            get { return ListHistoricalPayments.Count; }
        }

    }
}
