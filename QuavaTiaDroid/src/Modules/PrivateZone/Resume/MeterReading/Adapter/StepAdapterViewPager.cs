/*
 * Supplies the meter-reading step pager with exactly two fragment pages. Both are built once in
 * the constructor and are handed the same pages view, so either page can drive step changes; Count
 * and GetItem only read that fixed list.
 */
using AndroidX.Fragment.App;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.One;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.Two;
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Adapter
{
    public class StepAdapterViewPager : FragmentPagerAdapter
    {
        List<Fragment> fragments;

        public StepAdapterViewPager(FragmentManager fm, string[] titles, IMeterReadingPagesView meterReadingPagesView) : base(fm)
        {
            fragments = new List<Fragment>();
            fragments.Add(new MeterReadingPageOneFragment(meterReadingPagesView));
            fragments.Add(new MeterReadingPageTwoFragment(meterReadingPagesView));
        }

        public override int Count
        {
            get { return fragments.Count; }
        }

        /// <summary>
        /// Returns the prebuilt instance rather than creating a new one; any position other than 0
        /// or 1 makes the list indexer throw.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            return fragments[position];
        }
    }
}
