/*
 * Feeds the payments pager with exactly two HistoricalPaymentFragment pages, created with
 * positions 1 and 2 (last year and this year). Page titles come from the Year of the passed-in
 * list, which must hold at least two entries.
 */
using Android.Views;
using AndroidX.Fragment.App;
using Data.models.Home;
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public class HistoricalPaymentPagerAdapter : FragmentPagerAdapter
    {
        List<Fragment> fragments;
        public IList<HistoricalPayments> payments;
        private List<string> fragmentTitles = new List<string>();

        public HistoricalPaymentPagerAdapter(FragmentManager fm, IList<HistoricalPayments> payments) : base(fm)
        {
            this.payments = payments;

            fragments = new List<Fragment>();

            // Titles are added in reverse index order: page 0 gets payments[1].Year and page 1
            // gets payments[0].Year.
            fragmentTitles.Add(payments[1].Year);
            fragmentTitles.Add(payments[0].Year);

            fragments.Add(HistoricalPaymentFragment.NewInstance(1));
            fragments.Add(HistoricalPaymentFragment.NewInstance(2));
        }

        public override int Count => fragments.Count;

        /// <summary>
        /// Returns the pre-built fragments, so each page keeps the same instance for the adapter's
        /// lifetime.
        /// </summary>
        public override Fragment GetItem(int position) => fragments[position];

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(fragmentTitles[position]);
        }
    }
}
