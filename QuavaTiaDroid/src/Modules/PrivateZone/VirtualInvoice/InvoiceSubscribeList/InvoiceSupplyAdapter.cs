/*
 * Binds a list of supplies to RecyclerView rows for the invoice subscription list and raises
 * OnItemClicked with the supply that was tapped. Each row shows the title-cased address with the
 * municipality code, the supply code with a check digit, and a label taken from the
 * DigitalTicketStatus entries stored in Realm. Replacing Items after the first assignment redraws
 * the whole list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice.InvoiceSubscribeList
{
    public class InvoiceSupplyAdapter : RecyclerView.Adapter
    {
        private List<ListaSuministro> supplyList;
        /// <summary>
        /// Makes the first Items assignment skip NotifyDataSetChanged; every later assignment
        /// triggers it.
        /// </summary>
        private bool firstTime = true;

        public InvoiceSupplyAdapter(List<ListaSuministro> supplyList)
        {
            this.supplyList = supplyList;
        }

        public event EventHandler<ListaSuministro> OnItemClicked;

        public override int ItemCount => supplyList.Count;
        public List<ListaSuministro> Items
        {
            set
            {
                supplyList = value;
                if (firstTime)
                {
                    firstTime = false;
                }
                else
                {
                    NotifyDataSetChanged();
                }
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as InvoiceSupplyViewHolder;

            var row_supply_selector = viewHolder.row_supply_selectorSuscribe;

             viewHolder.DividerSupplyList.Visibility = ViewStates.Visible;

            var supply = supplyList[position];

            // Dots are removed from the address, then a comma and the municipality code are
            // appended. The whole text is then lower-cased and title-cased in the current culture.
            var supplyAddress = supply.Direccion.Replace(".", string.Empty) + ", " + supply.CodigoMunicipio;
            var numberSupply = supply.CodigoSuministro;

            viewHolder.LblSupplyAddress.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(supplyAddress.ToLower());
            // The value from AddCheckDigitCol follows the supply code after a hyphen.
            viewHolder.LblSupplyNumberSupply.Text = "Nº de cliente " + numberSupply + "-" + ValidationUtility.AddCheckDigitCol(numberSupply);

            // All stored ticket statuses are read again on every bind.
            var result = DataManager.RealmInstance.All<DigitalTicketStatus>().ToList();
            // The label is reset first because holders are recycled and may still show a previous
            // row's label.
            viewHolder.LblSupplySuscribeAccion.Visibility = ViewStates.Gone;
            viewHolder.LblSupplySuscribeAccion.Text = string.Empty;
            foreach (var item in result)
            {
                // With no matching status the label stays hidden and empty.
                if (supply.CodigoSuministro == item.NumeroSuministro)
                {
                    viewHolder.LblSupplySuscribeAccion.Visibility = ViewStates.Visible;
                    // A status that is not subscribed shows AFILIAR and a subscribed one shows
                    // ACTUALIZAR. When several statuses match, the last one in the list sets the
                    // text.
                    if (!item.EstadoSuscripcion)
                    {
                        viewHolder.LblSupplySuscribeAccion.Text = "AFILIAR";
                    }
                    else
                    {
                        viewHolder.LblSupplySuscribeAccion.Text = "ACTUALIZAR";
                    }
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_supply_row_virtual_invoice, parent, false);
            // The holder calls back with a position, and OnClickListener turns it into the supply
            // at that index.
            return new InvoiceSupplyViewHolder(row, OnClickListener);
        }

        private void OnClickListener(int position)
        {
            this.OnItemClicked(this, supplyList[position]);
        }

        internal class InvoiceSupplyViewHolder : RecyclerView.ViewHolder
        {
            public View mView;

            public InvoiceSupplyViewHolder(View view, Action<int> listener) : base(view)
            {
                this.row_supply_selectorSuscribe = view.FindViewById<LinearLayout>(Resource.Id.row_supply_selectorSuscribe);
                this.LblSupplyAddress = view.FindViewById<TextView>(Resource.Id.LblSupplyAddress);
                this.LblSupplyNumberSupply = view.FindViewById<TextView>(Resource.Id.LblSupplyNumberSupply);
                this.DividerSupplyList = view.FindViewById<View>(Resource.Id.DividerSupplyList);
                this.LblSupplySuscribeAccion = view.FindViewById<TextView>(Resource.Id.LblSupplySuscribeAccion);
                

                // The handler is attached once per holder and reads LayoutPosition at tap time, so
                // a recycled holder reports its current row.
                view.Click += (sender, e) => listener(this.LayoutPosition);
            }

            public LinearLayout row_supply_selectorSuscribe { get; private set; }
            public TextView LblSupplyAddress { get; private set; }
            public TextView LblSupplyNumberSupply { get; private set; }
            public TextView LblSupplySuscribeAccion { get; set; }
            public View DividerSupplyList { get; private set; }
            

        }
    }
}
