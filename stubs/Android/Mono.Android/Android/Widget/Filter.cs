// Stand-in for Android.Widget.Filter (Mono.Android): filters an adapter's data. As on Android, the
// filtering runs after the caller's work (here on the UI thread) and the results are published on
// the UI thread.
using Java.Lang;

namespace Android.Widget
{
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);

        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        public void InvokeFilter(ICharSequence constraint)
        {
            Host.Device.Loop.Post(() =>
            {
                var results = PerformFiltering(constraint) ?? new FilterResults();
                PublishResults(constraint, results);
            });
        }

        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));

        public class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }

            public int Count { get; set; }
        }
    }
}
