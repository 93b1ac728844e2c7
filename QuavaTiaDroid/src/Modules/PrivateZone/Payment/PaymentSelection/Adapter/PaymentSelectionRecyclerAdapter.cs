/*
 * Shows one row per debt with its document name, number, formatted amount and due date, and
 * forwards each checkbox tap with that debt to PaymentSelectionPresenter, which keeps the
 * selection and running total. The rows come from the GenericRecyclerListAdapter list, whose
 * context also supplies the due-date label text. Each view holder caches its row views, so binding
 * only sets text.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bussiness.Properties;
using Common.functions;
using Data.models.Response.Payment_method.Retrieve;
using QuavaTia.Droid.Modules.Commons;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection.Adapter
{
    /// <summary>
    /// Binds the debt rows of the principal supply and forwards each checkbox tap to the
    /// presenter, which owns the running total.
    /// </summary>
    public class PaymentSelectionRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly GenericRecyclerListAdapter<Deuda> Mitems;
        private readonly PaymentSelectionPresenter paymentSelectionPresenter;
        private readonly Context context;

        public PaymentSelectionRecyclerAdapter(GenericRecyclerListAdapter<Deuda> Mitems, PaymentSelectionPresenter paymentSelectionPresenter)
        {
            this.Mitems = Mitems;
            this.context = Mitems.context;
            this.paymentSelectionPresenter = paymentSelectionPresenter;
            NotifyDataSetChanged();
        }

        public override int ItemCount => Mitems.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself; parent is passed
            // so the layout's params still apply.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recycler_payment_selection, parent, false);

            MyView view = new MyView(itemView)
            {
                MtxtCheckbox = itemView.FindViewById<CheckBox>(Resource.Id.checkboxtoPayCheckBox),
                MtxtDebtName = itemView.FindViewById<TextView>(Resource.Id.debtnametoPayTextView),
                MtxtDocumentNumber = itemView.FindViewById<TextView>(Resource.Id.debtDocumentNumberTextView),
                MtxtAmount = itemView.FindViewById<TextView>(Resource.Id.ammountToPayTextView),
                MtxtDueDate = itemView.FindViewById<TextView>(Resource.Id.debtDateTextView)
            };
            // The handler is attached once per holder and reads the position the holder is bound
            // to at the moment of the tap.
            view.MtxtCheckbox.Click += (sender, e) =>
            {
                // LayoutPosition is read at tap time, so a recycled holder reports the debt it
                // shows now, not the one it was created for.
                Deuda debt = Mitems[view.LayoutPosition];
                // Checked already holds the new state when Click fires, so ticking sends true and
                // unticking sends false.
                paymentSelectionPresenter.PrepareTotalAmountForPaymentMethods(debt, view.MtxtCheckbox.Checked);
            };
            return view;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView myholder = holder as MyView;
            Deuda debt = Mitems[position];

            // A document type without a display name is shown as its code.
            string code = string.IsNullOrEmpty(debt.tipo_documento) ? string.Empty : debt.tipo_documento;
            if (BusinessConstants.PAYMENT_METHOD_DOCUMENT_TYPES.TryGetValue(code, out string name))
            {
                code = name;
            }

            myholder.MtxtDebtName.Text = code;
            myholder.MtxtDocumentNumber.Text = "Nº " + debt.numero_documento;
            myholder.MtxtAmount.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(debt.monto_deuda);
            // The label and a space come first, then fecha_vencimiento is parsed to a date and
            // rewritten as day and month only.
            myholder.MtxtDueDate.Text = context.Resources.GetString(Resource.String.payement_selection_duedate) + " "
                + ValidationUtility.FormatDateToStringOnlyDaysAndMonths(ValidationUtility.FormatStringToDate(debt.fecha_vencimiento));
        }

        /// <summary>
        /// Holds the row views found once in OnCreateViewHolder, so OnBindViewHolder never searches
        /// the layout.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public CheckBox MtxtCheckbox { get; set; }
            public TextView MtxtDocumentNumber { get; set; }
            public TextView MtxtDebtName { get; set; }
            public TextView MtxtAmount { get; set; }
            public TextView MtxtDueDate { get; set; }

            public MyView(View view) : base(view)
            {
            }
        }
    }
}
