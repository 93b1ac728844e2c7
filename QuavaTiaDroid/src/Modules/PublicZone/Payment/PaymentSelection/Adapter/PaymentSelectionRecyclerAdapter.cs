/*
 * Shows a supply's debts as checkable rows and reports each check change to the presenter, which
 * keeps the running total. Rows are built once per view holder in OnCreateViewHolder and refilled
 * in OnBindViewHolder. There the checkbox state is restored from a set of selected debts, because
 * holders are recycled across positions. Each bind replaces the holder's click handler, so one tap
 * changes the selection and the total once.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using Bussiness.Properties;
using Common.functions;
using Data.models.Response.Payment_method.Retrieve;
using QuavaTia.Droid.Modules.Commons;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentSelection.Adapter
{
    public class PaymentSelectionRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly GenericRecyclerListAdapter<Deuda> Mitems;
        private readonly PaymentSelectionPresenter paymentSelectionPresenter;
        private readonly Context context;
        /// <summary>
        /// The only record of which rows are checked, since a checkbox's own state is reused by
        /// whatever row its holder shows next. Membership uses the Deuda type's equality.
        /// </summary>
        private readonly HashSet<Deuda> selectedDebts = new HashSet<Deuda>();

        public PaymentSelectionRecyclerAdapter(GenericRecyclerListAdapter<Deuda> Mitems
            , PaymentSelectionPresenter paymentSelectionPresenter)
        {
            this.Mitems = Mitems;
            this.context = Mitems.context;
            this.paymentSelectionPresenter = paymentSelectionPresenter;

            NotifyDataSetChanged();
        }
        
        /// <summary>
        /// Inflates with attachToRoot false because the RecyclerView adds the row itself. The child
        /// views are looked up once here and cached on MyView, so binds avoid FindViewById.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.item_row_payment_selection, parent, false);

            CheckBox mtxtcheckbox = itemView.FindViewById<CheckBox>(Resource.Id.checkboxtoPayCheckBox);
            TextView mtxtDocumentName = itemView.FindViewById<TextView>(Resource.Id.debtnametoPayTextView);
            TextView mtxtDocumentNumber = itemView.FindViewById<TextView>(Resource.Id.debtDocumentNumberTextView);
            TextView mtxtDocumentAmount = itemView.FindViewById<TextView>(Resource.Id.ammountToPayTextView);
            TextView mtxtDateToPay = itemView.FindViewById<TextView>(Resource.Id.debtDateTextView);


            MyView view = new MyView(itemView)
            {
                MtxtCheckbox = mtxtcheckbox,
                MtxtDocumentNumber = mtxtDocumentNumber,
                MtxtDebtName = mtxtDocumentName,
                MtxtAmount = mtxtDocumentAmount,
                MtxtDueDate = mtxtDateToPay

            };
            return view;
        }

        

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView myholder = holder as MyView;
            // Starts from the raw document type code, or empty when it is null or empty.
            string Code = !String.IsNullOrEmpty(Mitems[position].tipo_documento) ?  Mitems[position].tipo_documento : string.Empty;

            try
            {
                // Replaces the code with its label from the business table. If the lookup throws,
                // the catch leaves the raw code in place, so an unmapped type still shows its code
                // instead of failing the bind.
                Code = BusinessConstants.PAYMENT_METHOD_DOCUMENT_TYPES[Code];


            }
            catch (Exception ex)
            {
                Console.WriteLine("error");
            }

            myholder.MtxtDocumentNumber.Text = "Nº " + Mitems[position].numero_documento;
            myholder.MtxtDebtName.Text = Code;
            myholder.MtxtAmount.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(Mitems[position].monto_deuda);
            // The due date string is parsed to a date and reformatted to day and month, after the
            // localized label.
            myholder.MtxtDueDate.Text = context.Resources.GetString(Resource.String.payement_selection_duedate) +
                " " + ValidationUtility.FormatDateToStringOnlyDaysAndMonths(
                    ValidationUtility.FormatStringToDate(Mitems[position].fecha_vencimiento));

            // Checked state and text colour come from the set, not from the holder, so a recycled
            // row never keeps another debt's selection.
            bool selected = selectedDebts.Contains(Mitems[position]);
            myholder.MtxtCheckbox.Checked = selected;
            myholder.MtxtCheckbox.SetTextColor(context.GetColorStateList(selected ? Resource.Color.primaryblue : Resource.Color.colorGrey));

            // The Click handler from any earlier bind of this holder is removed before the new
            // one is added, so one tap updates the total once.
            if (myholder.ClickHandler != null)
            {
                myholder.MtxtCheckbox.Click -= myholder.ClickHandler;
            }
            // The handler captures this bind's position. On a CheckBox, Click fires after the
            // toggle, so Checked already holds the new state here.
            myholder.ClickHandler = delegate
            {
                Deuda debt = new Deuda();
                // debt is the list's own instance, so the set and the presenter's list add and
                // remove the same object.
                debt = Mitems[position];

                if (myholder.MtxtCheckbox.Checked)
                {
                    selectedDebts.Add(debt);
                    myholder.MtxtCheckbox.SetTextColor(context.GetColorStateList(Resource.Color.primaryblue));
                    paymentSelectionPresenter.PrepareTotalAmountForPaymentMethods(debt, true);
                }
                else
                {
                    selectedDebts.Remove(debt);
                    myholder.MtxtCheckbox.SetTextColor(context.GetColorStateList(Resource.Color.colorGrey));
                    paymentSelectionPresenter.PrepareTotalAmountForPaymentMethods(debt, false);
                }
            };
            myholder.MtxtCheckbox.Click += myholder.ClickHandler;
        }

        /// <summary>
        /// Maps CON or CO to "Comprobante" and FAC or FA to "Factura". Any other code, null
        /// included, gives an empty string.
        /// </summary>
        private static string paymentCode(string tipo_documento)
        {

            if (tipo_documento== "CON" || tipo_documento == "CO")
            {
                return "Comprobante";
            } else if (tipo_documento == "FAC" || tipo_documento == "FA")
            {
                return "Factura";
            }

            return "";
        }

        /// <summary>
        /// Holder that caches the row views and the click handler attached at the last bind, which
        /// OnBindViewHolder unsubscribes before adding a new one.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View Mainview { get; set; }
            public CheckBox MtxtCheckbox { get; set; }
            public TextView MtxtDocumentNumber { get; set; }
            public TextView MtxtDebtName { get; set; }
            public TextView MtxtAmount { get; set; }
            public TextView MtxtDueDate { get; set; }
            public EventHandler ClickHandler { get; set; }

            public MyView(View view) : base(view)
            {
                Mainview = view;
            }
        }

        public override int ItemCount
        {
            get { return Mitems.Count; }
        }
    }

}
