/*
 * View holder for one case row: it caches the six label views once and turns a tap on the row into
 * a call of Click with the holder's current Index.
 */
using System;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Case.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases.Adapter
{
    public class CasesViewHolder : RecyclerView.ViewHolder
    {
        public int Index { get; internal set; }

        /// <summary>
        /// Set by the adapter on first bind; until then a tap does nothing because of the ?. call.
        /// </summary>
        public Action<int> Click;
        public TextView CaseNumberTextView { get; private set; }
        public TextView AddressTextView { get; private set; }
        public TextView ClientNumberTextView { get; private set; }
        public TextView ReasonTextView { get; private set; }
        public TextView StatusTextView { get; private set; }
        public TextView AdmissionDate { get; private set; }

        public CasesViewHolder(View view) : base(view)
        {
            CaseNumberTextView = view.FindViewById<TextView>(Resource.Id.case_number_textview);
            AddressTextView = view.FindViewById<TextView>(Resource.Id.address_textview);
            ClientNumberTextView = view.FindViewById<TextView>(Resource.Id.client_number_textview);
            ReasonTextView = view.FindViewById<TextView>(Resource.Id.reason_textview);
            StatusTextView = view.FindViewById<TextView>(Resource.Id.status_textview);
            AdmissionDate = view.FindViewById<TextView>(Resource.Id.admission_date_textview);

            view.Clickable = true;
            // Adds the tap listener only if the view has none yet, so the row forwards taps
            // through a single handler.
            if (!view.HasOnClickListeners)
            {
                view.Click += (a, b) =>
                {
                    // Index is read when the tap happens, so it reflects the most recent bind.
                    Click?.Invoke(Index);
                };
            }
        }
    }
}
