/*
 * RecyclerView adapter that lists cases, each row showing the address, case number, client number
 * with check digit, reason, two-state status and admission date. The row labels use the same
 * colon-bolding template helper as the detail screen. A row tap travels from the view holder's
 * Click action to parent.OnCaseSelected with the holder's last bound position.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Response.Case.Retrieve;
using System;
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases.Adapter
{
    public class CasesAdapter : RecyclerView.Adapter
    {
        List<CaseRetrieveListaSolicitud> items;
        readonly ICasesFragmentView parent;
        /// <summary>
        /// Marks the first assignment to Items, which is stored without calling
        /// NotifyDataSetChanged.
        /// </summary>
        bool firstTime = true;

        public CasesAdapter(ICasesFragmentView parent)
        {
            this.parent = parent;
        }

        public List<CaseRetrieveListaSolicitud> Items
        {
            set
            {
                items = value;
                // Only the first list skips NotifyDataSetChanged; every later assignment refreshes
                // all rows.
                if (firstTime)
                {
                    firstTime = false;
                    return;
                }
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// A list that was never set counts as zero rows.
        /// </summary>
        public override int ItemCount => items?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var caseDetail = items[position];
            CasesViewHolder viewHolder = holder as CasesViewHolder;
            // Rewritten on every bind because holders are recycled; the click handler reads this
            // value at tap time.
            viewHolder.Index = position;

            viewHolder.AddressTextView.Text = caseDetail.Direccion;
            SetCombineTextInView(viewHolder.CaseNumberTextView, Resource.String.cases_case_number, caseDetail.NumeroProtocolo);
            // Same placeholder and check-digit rule as the detail screen's SetClientNumber.
            if (caseDetail.NumeroSuministro == "Sin Información")
            {
                SetCombineTextInView(viewHolder.ClientNumberTextView, Resource.String.cases_client_number, caseDetail.NumeroSuministro);
            }
            else
            {
                var suministroMasdig = caseDetail.NumeroSuministro + "-" + ValidationUtility.AddCheckDigitCol(caseDetail.NumeroSuministro);
                SetCombineTextInView(viewHolder.ClientNumberTextView, Resource.String.cases_client_number, suministroMasdig);
            }
            SetCombineTextInView(viewHolder.ReasonTextView, Resource.String.cases_reason, caseDetail.Detalle);
            
            if (CaseStatusValidation.CheckIsfinalized(caseDetail.Estado))
            {
                SetCombineTextInView(viewHolder.StatusTextView, Resource.String.cases_status, "Finalizado");
            }
            else
            {
                SetCombineTextInView(viewHolder.StatusTextView, Resource.String.cases_status, "En proceso");
            }
           
            SetCombineTextInView(viewHolder.AdmissionDate, Resource.String.cases_admission_date, caseDetail.FechaApertura);
            // Attaches the handler only once per holder, so recycled holders don't pile up
            // duplicate callbacks; the index comes from the holder when the tap happens, not from
            // this bind.
            if (viewHolder.Click == null)
            {
                viewHolder.Click += (int index) =>
                {
                    parent.OnCaseSelected(index);
                };
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Here parent is the RecyclerView's ViewGroup, which shadows the field. attachToRoot
            // is false because RecyclerView attaches the row view itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_change_history, parent, false);
            CasesViewHolder holder = new CasesViewHolder(itemView);
            return holder;
        }

        /// <summary>
        /// Same behaviour as CaseDetailActivity.SetCombineTextInView: fill the template, then bold
        /// up to and including the first colon.
        /// </summary>
        public void SetCombineTextInView(TextView view, int resourceId, string text)
        {
            var textTemplate = view.Context.GetString(resourceId) ?? "{0}";
            var concatedText = string.Format(textTemplate, text);
            int index = concatedText.IndexOf(':');
            if (index < 0)
            {
                view.Text = concatedText;
            }
            else
            {
                SpannableStringBuilder spannable = new SpannableStringBuilder(concatedText);
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, index += 1, SpanTypes.ExclusiveExclusive);
                view.TextFormatted = spannable;
            }
        }
    }

}
