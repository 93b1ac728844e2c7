/*
 * Lists address search results in a RecyclerView and reports which result the user tapped. Each
 * row joins street, number and commune into one line. A tap on a row passes its layout position to
 * the adapter, which looks up that result and raises OnItemClicked with it. SetAddressList
 * replaces the whole list and redraws.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Response.Address;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.SearchAddress
{
    public class SearchAddressAdapter : RecyclerView.Adapter
    {
        private class SearchAddressViewHolder : RecyclerView.ViewHolder
        {
            public TextView addressTextView { get; private set; }

            public SearchAddressViewHolder(View itemView, Action<int> listener) : base(itemView)
            {
                addressTextView = itemView.FindViewById<TextView>(Resource.Id.addressTextView);
                // LayoutPosition is read at click time, not at bind time, so a recycled holder
                // reports the row it currently shows.
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

        private List<ResultadoString> searchAddressList;
        public event EventHandler<Data.models.Response.Address.ResultadoString> OnItemClicked;

        public SearchAddressAdapter()
        {
            searchAddressList = new List<ResultadoString>();
        }

        public override int ItemCount
        {
            get
            {
                return searchAddressList.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ResultadoString addressResult = searchAddressList[position];
            var viewHolder = holder as SearchAddressViewHolder;

            // For example, Calle "Oak", Numero "5" and Comuna "North" yield "Oak 5, North" before
            // case conversion.
            viewHolder.addressTextView.Text = Functions.camelUpperCase(addressResult.Calle + " " + addressResult.Numero + ", " + addressResult.Comuna);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_search_address, parent, false);
            var viewHolder = new SearchAddressViewHolder(itemView, OnClickListener);
            return viewHolder;
        }

        void OnClickListener(int position)
        {
            ResultadoString requestModel = searchAddressList[position];
            // Raised with the model behind the tapped row. SearchAddressView subscribes to this
            // event in SetUpRecyclerView.
            OnItemClicked.Invoke(this, requestModel);
        }

        internal void SetAddressList(List<Data.models.Response.Address.ResultadoString> searchAddressList)
        {
            this.searchAddressList = searchAddressList;
            // Refreshes every row, because the new list may differ entirely from the old one.
            NotifyDataSetChanged();
        }
    }
}
