/*
 * Binds a HistoricalListAdapter of ListaConsumoFaro entries to rows of the
 * history_consumptions_row layout, showing each entry's date, a shortened document number, its
 * reading and its kWh consumption. OnCreateViewHolder looks up a row's views once and keeps them
 * in a MyView holder, and OnBindViewHolder fills them for a position. DeleteP00 strips a leading
 * prefix from the document number before the number is cut to eight characters.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Consumption.Retrieve;
using static Android.Views.View;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalConsumptions
{
    public class HistoricalConsumptionsRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holder that caches a row's views so binding does not search the layout again.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View mainview { get; set; }
            public TextView mtxtDate { get; set; }
            public TextView mtxtDocumentNumber { get; set; }
            public TextView mtxtReading { get; set; }
            public TextView mtxtConsumption { get; set; }
            public TextView mtxtAdditionalWinter { get; set; }
            public ImageView mtxMore { get; set; }
            public MyView(View view) : base(view)
            {
                mainview = view;
            }
        }

        private HistoricalListAdapter<ListaConsumoFaro> Mitems;
        private Context context;
        public HistoricalConsumptionsRecyclerAdapter(HistoricalListAdapter<ListaConsumoFaro> Mitems)
        {
            this.Mitems = Mitems;
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.history_consumptions_row, parent, false);

            TextView txtDate = itemView.FindViewById<TextView>(Resource.Id.historicalListDate);
            TextView txtDocumentNumber = itemView.FindViewById<TextView>(Resource.Id.txtDocumentNumbers);
            TextView txtReading = itemView.FindViewById<TextView>(Resource.Id.readingConsumption);
            TextView txtConsumption = itemView.FindViewById<TextView>(Resource.Id.historicalListConsumption);
            ImageView txtMore = itemView.FindViewById<ImageView>(Resource.Id.imgMoreConsumptionDetails);
            // The details icon is hidden on every row.
            txtMore.Visibility = ViewStates.Gone;

            MyView view = new MyView(itemView)
            {
                mtxtDate = txtDate,
                mtxtDocumentNumber = txtDocumentNumber,
                mtxtReading = txtReading,
                mtxtConsumption = txtConsumption,
                mtxMore = txtMore
            };

            return view;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView viewHolder = holder as MyView;
            // Shows only the first five characters of Dia.
            viewHolder.mtxtDate.Text = Mitems[position].Dia.Substring(0, 5);
            string totalTextNumbers = DeleteP00(Mitems[position].Factura);
            // Numbers longer than eight characters are cut to eight plus an ellipsis. For example,
            // P00123456789 becomes 123456789 and then 12345678....
            if (totalTextNumbers.Length > 8)
            {
                viewHolder.mtxtDocumentNumber.Text = totalTextNumbers.Substring(0, 8) + "...";
            }
            else
            {
                viewHolder.mtxtDocumentNumber.Text = totalTextNumbers;
            }
            {
                // Both amounts go through FormattedAmount; the reading is padded with six leading
                // spaces and the consumption gets a kWh suffix.
                viewHolder.mtxtReading.Text = "      " + Common.functions.ValidationUtility.FormattedAmount(Mitems[position].LecturaMes);
                viewHolder.mtxtConsumption.Text = Common.functions.ValidationUtility.FormattedAmount(Mitems[position].ConsumoEnergia) + " kWh";
            }
        }
        public override int ItemCount
        {
            get { return Mitems.Count; }
        }
        /// <summary>
        /// Removes at most one leading P and then at most two leading zeros, checking each on what
        /// remains. P001234 gives 1234, 0012 gives 12, P0 gives an empty string, and P1 keeps 1.
        /// The remaining characters are kept unchanged.
        /// </summary>
        public static string DeleteP00(string dato)
        {
            string DataClean = string.Empty;
            char[] characteres = dato.ToCharArray();
            List<string> listaDatos = new List<string>();
            foreach (var ct in characteres)
            {
                listaDatos.Add(ct.ToString());
            }
            if (listaDatos.Count > 0 && listaDatos[0] == "P")
            {
                listaDatos.RemoveAt(0);
            }
            if (listaDatos.Count > 0 && listaDatos[0] == "0")
            {
                listaDatos.RemoveAt(0);
            }
            if (listaDatos.Count > 0 && listaDatos[0] == "0")
            {
                listaDatos.RemoveAt(0);
            }

            foreach (var cl in listaDatos)
            {
                DataClean += Convert.ToString(cl);
            }
            return DataClean;
        }

    }
}
