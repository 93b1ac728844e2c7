/*
 * RecyclerView adapter over the gateway's payment methods, showing each method's Btn_name next to
 * a radio button. Single choice is kept by hand through the last tapped holder. Each tap hands the
 * method at that row to PaymentMethodPresenter.PrepareTotalAmountForPaymentMethods.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Payment_method.Retrieve;
using QuavaTia.Droid.Modules.Commons;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentMethods.Adapter
{
    /// <summary>
    /// One row per payment method the gateway returned. Choosing a row reports it to the
    /// presenter, which passes it on with the cart id.
    /// </summary>
    public class PaymentMethodRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Source list of methods; ItemCount and the tap handler both index into it.
        /// </summary>
        private readonly GenericRecyclerListAdapter<Url> Mitems;
        private readonly PaymentMethodPresenter paymentMethodPresenter;
        /// <summary>
        /// The holder whose radio button was tapped last, or null before any tap.
        /// </summary>
        private MyView checkedHolder;

        public override int ItemCount => Mitems.Count;

        public PaymentMethodRecyclerAdapter(GenericRecyclerListAdapter<Url> Mitems, PaymentMethodPresenter paymentMethodPresenter)
        {
            this.Mitems = Mitems;
            this.paymentMethodPresenter = paymentMethodPresenter;
            // Notifies at construction, so a list already filled when the adapter is built is
            // drawn.
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recycler_payment_methods, parent, false);

            var holder = new MyView(itemView)
            {
                RadioButton = itemView.FindViewById<RadioButton>(Resource.Id.payment_method_radio_button),
                NameTextView = itemView.FindViewById<TextView>(Resource.Id.paymentmethodTextView)
            };
            // Only one method can be chosen, so the row chosen before is unchecked.
            holder.RadioButton.Click += (sender, e) =>
            {
                // Tapping the same row again leaves its radio as it is and just reports it again.
                if (checkedHolder != null && checkedHolder != holder)
                {
                    checkedHolder.RadioButton.Checked = false;
                }
                checkedHolder = holder;
                // LayoutPosition is read at tap time, so a holder reused for another row reports
                // its current method.
                paymentMethodPresenter.PrepareTotalAmountForPaymentMethods(Mitems[holder.LayoutPosition]);
            };
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MyView;
            myHolder.NameTextView.Text = Mitems[position].Btn_name;
        }

        /// <summary>
        /// Holds a row's radio button and name text, filled once in OnCreateViewHolder.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public RadioButton RadioButton { get; set; }
            public TextView NameTextView { get; set; }

            public MyView(View view) : base(view)
            {
            }
        }
    }
}
