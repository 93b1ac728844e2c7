/*
 * Supplies the two pages of the past-invoices ViewPager, built once in the constructor: page 0 is
 * last year and page 1 the current year.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices.Pager;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public class HistoricalInvoicesPagerAdapter : FragmentPagerAdapter
    {

       
        private List<Fragment> fragments;
        /// <summary>
        /// Stored as given by the activity; the tab fragments load their invoices through their own
        /// presenter instead.
        /// </summary>
        public IList<HistoricalInvoicesFaro> invoices;
      
        /// <summary>
        /// Kept in step with fragments by index: title 0 goes with NewInstance(1) and title 1 with
        /// NewInstance(2), the positions the fragment presenter maps to last year and the current
        /// year.
        /// </summary>
        List<string> fragmentTitles = new List<string>();

        public HistoricalInvoicesPagerAdapter(FragmentManager fm, IList<HistoricalInvoicesFaro> invoices) : base(fm)
        {
            int currentYear = DateTime.Now.Year;
            int lastYear = DateTime.Now.AddYears(-1).Year;
            this.invoices = invoices;

            fragments = new List<Fragment>();
            fragmentTitles.Add(lastYear.ToString());
            fragmentTitles.Add(currentYear.ToString());

            fragments.Add(HistoricalInvoicesFragment.NewInstance(1));
            fragments.Add(HistoricalInvoicesFragment.NewInstance(2));
        }

        public override int Count => fragments.Count;

        public override Fragment GetItem(int position)
        {
            return fragments[position];
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(fragmentTitles[position]);
        }
    }
}
