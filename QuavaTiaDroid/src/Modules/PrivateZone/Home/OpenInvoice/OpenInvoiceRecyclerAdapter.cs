/*
 * Shows a list of debt entries as rows with a service description, a formatted amount and a
 * checkbox, and passes each checkbox click to a listener together with the clicked entry. The
 * items and the Context used for string resources both come from the wrapper given to the
 * constructor. OnCreateViewHolder inflates a row and stores its three views on a MyView holder.
 * OnBindViewHolder fills those views for a position and replaces the holder's click handler.
 */
using System;
using System.Text;
using Android.Content;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Response.Debt.Retrieve;
using AndroidX.RecyclerView.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Home.OpenInvoice
{
    public class OpenInvoiceRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Provides the indexed entries, their Count for ItemCount and the Context that resolves
        /// resource strings for each bind.
        /// </summary>
        OpenInvoiceAdapter<GetDebtsByServiceList> Mitems;
        Context context;
        IRecyclerListener listener;
        string supplyNumber;
        public OpenInvoiceRecyclerAdapter(OpenInvoiceAdapter<GetDebtsByServiceList> Mitems, string supplyNumber, IRecyclerListener listener)
        {
            this.Mitems = Mitems;
            this.context = Mitems.context;
            this.supplyNumber = supplyNumber;
            this.listener = listener;
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with attachToRoot false lets the RecyclerView attach the row itself while
            // the parent's layout parameters still apply.
            View itemView = LayoutInflater.From(parent.Context).Inflate(QuavaTia.Droid.Resource.Layout.item_service_open_invoice, parent, false);

            TextView mTxtService = itemView.FindViewById<TextView>(Resource.Id.mTxtService);
            TextView mtxtAmount = itemView.FindViewById<TextView>(Resource.Id.mtxtAmount);
            CheckBox mCheckButton = itemView.FindViewById<CheckBox>(Resource.Id.checkBox);

            // The holder keeps the looked-up views, so a bind only sets their values and never
            // searches the row's views again.
            MyView view = new MyView(itemView) { mTxtService = mTxtService, mtxtAmount = mtxtAmount, mCheckButton = mCheckButton };
            return view;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

                MyView myholder = holder as MyView;
                 // An empty or null ValorServicio leaves the amount blank.
                 myholder.mtxtAmount.Text = !String.IsNullOrEmpty(Mitems[position].ValorServicio) ? context.GetString(Resource.String.bill_value,
                 ValidationUtility.FormattedAmount(
                 Mitems[position].ValorServicio)) : String.Empty;
                 // When an entry has no description, the row shows a fallback resource string
                 // instead.
                 myholder.mTxtService.Text = !String.IsNullOrEmpty(Mitems[position].DescripcionServicio) ? Mitems[position].DescripcionServicio : context.GetString(Resource.String.open_invoice_service_not_in);

                // The handler of the previous bind is removed before the new one is added, so a
                // recycled row reports only its current position.
                if (myholder.ClickHandler != null)
                    myholder.mCheckButton.Click -= myholder.ClickHandler;
                // The lambda captures this bind's position and reads Mitems at click time. It
                // passes that entry and the row's checkbox to the listener.
                myholder.ClickHandler = (object sender, EventArgs e) => {

                    listener.listen(Mitems[position], myholder.mCheckButton);
                };
                myholder.mCheckButton.Click += myholder.ClickHandler;
            }
        public override int ItemCount => Mitems.Count;

        public class MyView : RecyclerView.ViewHolder
        {
            public TextView mTxtService { get; set; }
            public TextView mtxtAmount { get; set; }
            public CheckBox mCheckButton { get; set; }
            /// <summary>
            /// The current handler is kept on the holder so the next bind of this recycled row can
            /// unsubscribe it.
            /// </summary>
            public EventHandler ClickHandler { get; set; }

            public MyView(View view) : base(view)
            {
            }
        }

    }
}
