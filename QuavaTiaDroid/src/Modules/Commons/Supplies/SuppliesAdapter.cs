using System.Collections.Generic;
using System.Globalization;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.Commons.Supplies
{
    /// <summary>
    /// One row per supply with its client number, address and municipality. The select button
    /// reports the row's supply; a long press on the row is reported on its own.
    /// </summary>
    public class SuppliesAdapter : RecyclerView.Adapter
    {
        private readonly ISuppliesFragmentView view;
        private List<ListaSuministro> items = new List<ListaSuministro>();

        public SuppliesAdapter(ISuppliesFragmentView view)
        {
            this.view = view;
        }

        public override int ItemCount => items.Count;

        public void SetItems(List<ListaSuministro> supplies)
        {
            // Null becomes an empty list. The caller's list is kept by reference, so later changes
            // to it show after NotifyDataSetChanged.
            items = supplies ?? new List<ListaSuministro>();
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.supply_item, parent, false);
            var holder = new SupplyViewHolder(itemView)
            {
                ClientNumberTextView = itemView.FindViewById<TextView>(Resource.Id.supply_item_client_number),
                AddressTextView = itemView.FindViewById<TextView>(Resource.Id.supply_item_address),
                CityTextView = itemView.FindViewById<TextView>(Resource.Id.supply_item_city),
                SelectButton = itemView.FindViewById<Button>(Resource.Id.supply_item_button_select)
            };
            // Handlers are attached once per holder and read LayoutPosition at tap time, so a
            // recycled holder reports the row it shows now.
            holder.SelectButton.Click += (sender, e) => view.OnSupplySelected(items[holder.LayoutPosition]);
            itemView.LongClick += (sender, e) => view.OnSupplyLongSelected(items[holder.LayoutPosition]);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as SupplyViewHolder;
            ListaSuministro supply = items[position];
            // The client number is followed by its check digit, shown as "{code}-{digit}".
            myHolder.ClientNumberTextView.Text = $"Nº de cliente {supply.CodigoSuministro}-{ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro)}";
            // A null address shows as empty. Dots are removed, then the text is lowercased and
            // title-cased in the current culture: "CL. 10 # 5-20" becomes "Cl 10 # 5-20".
            myHolder.AddressTextView.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase((supply.Direccion ?? string.Empty).Replace(".", "").Trim().ToLower());
            // The municipality code is shown as received.
            myHolder.CityTextView.Text = supply.CodigoMunicipio;
        }

        public class SupplyViewHolder : RecyclerView.ViewHolder
        {
            public TextView ClientNumberTextView { get; set; }
            public TextView AddressTextView { get; set; }
            public TextView CityTextView { get; set; }
            public Button SelectButton { get; set; }

            public SupplyViewHolder(View view) : base(view)
            {
            }
        }
    }
}
