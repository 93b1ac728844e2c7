/*
 * Binds historical consumption records to list rows that show the date, a shortened invoice
 * number, the monthly reading and the consumption in kWh. Each row holder wires its more icon to
 * OnClickAction with the row's current position. OnClickAction looks the record up in the list and
 * raises OnItemClick with it.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Consumption.Retrieve;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.App;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Historical
{
    public class SmartMeterHistoricalConsumptionsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// ItemCount and binding both read this list directly.
        /// </summary>
        List<ListaConsumoFaro> items;

        /// <summary>
        /// Holds only the most recently created row holder.
        /// </summary>
        ItemListViewHolder viewHolder;

        public event EventHandler<ListaConsumoFaro> OnItemClick;

        public SmartMeterHistoricalConsumptionsAdapter(List<ListaConsumoFaro> items)
        {
            this.items = items;
            this.NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.cell_consumptionhistorical, parent, false);

            viewHolder = new ItemListViewHolder(itemView, OnClickAction);
            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemListViewHolder view = holder as ItemListViewHolder;

            // Shows the first five characters of Dia, so Dia must have at least five.
            view.txtDate.Text = items[position].Dia.Substring(0, 5);
            var documentNumber = DeleteP00(items[position].Factura);
            // Numbers longer than eight characters after DeleteP00 are cut to eight plus an
            // ellipsis. For example, "P00123456789" becomes "123456789" and then "12345678...".
            if (documentNumber.Length > 8)
            {
                view.txtDocumentNumber.Text = documentNumber.Substring(0, 8) + "...";
            }
            else
            {
                view.txtDocumentNumber.Text = documentNumber;
            }
            view.txtReading.Text ="      " + Common.functions.ValidationUtility.FormattedAmount(items[position].LecturaMes);
            view.txtConsumption.Text = Common.functions.ValidationUtility.FormattedAmount(items[position].ConsumoEnergia) + " kWh";

        }

        public override int ItemCount => items.Count;

        void OnClickAction(int position)
        {
            // OnItemClick is invoked directly, so a handler must be subscribed before any row is
            // clicked.
            OnItemClick(this, items[position]);
        }

        /// <summary>
        /// Removes a leading "P" and then up to two leading "0" characters, in that order. "P0012"
        /// gives "12", "0034" gives "34" and "00" gives an empty string. Each check reads the first
        /// character, so input that runs out before a check throws, as with "", "P", "P0" or "0".
        /// </summary>
        public static string DeleteP00(string dato)
        {
            string result = String.Empty;
            char[] arrayTotal = dato.ToCharArray();
            List<string> listNumber = new List<string>();
            for (int i = 0; i < arrayTotal.Length; i++)
            {
                listNumber.Add(arrayTotal[i].ToString());
            }

            if (listNumber[0] == "P")
            {
                listNumber.RemoveAt(0);
            }
            if (listNumber[0] == "0")
            {
                listNumber.RemoveAt(0);
            }
            if (listNumber[0] == "0")
            {
                listNumber.RemoveAt(0);
            }
            foreach (var item in listNumber)
            {
                result += Convert.ToString(item);
            }
            return result;
        }

        public class ItemListViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtDate { get; private set; }
            public TextView txtDocumentNumber { get; private set; }
            public TextView txtReading { get; private set; }
            public TextView txtConsumption { get; private set; }
            public ImageView moreImageView { get; private set; }

            public ItemListViewHolder(View itemView, Action<int> action) : base(itemView)
            {
                txtDate = itemView?.FindViewById<TextView>(Resource.Id.dateTextView);
                txtDocumentNumber = itemView?.FindViewById<TextView>(Resource.Id.documentNumberTextView);
                txtReading = itemView?.FindViewById<TextView>(Resource.Id.readingTextView);
                txtConsumption = itemView?.FindViewById<TextView>(Resource.Id.consumptionTextView);
                moreImageView = itemView?.FindViewById<ImageView>(Resource.Id.moreImageView);
                moreImageView.Visibility = ViewStates.Visible;
                if (moreImageView != null)
                {
                    // LayoutPosition is read at click time, so the index matches the row's current
                    // place in the layout.
                    moreImageView.Click += (sender, e) => action(LayoutPosition);
                }
            }
        }
    }
}
