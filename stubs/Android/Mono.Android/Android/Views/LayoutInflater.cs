// Stand-in for Android.Views.LayoutInflater (Mono.Android): builds the views of
// Resources/layout/NAME.xml (Android.Host.Inflater).
using Android.Content;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Context context) => Context = context;

        public Context Context { get; }

        /// <summary>
        /// New instance per call; Android returns the context's shared one.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Host.Inflater.Inflate(Context, resource, root, attachToRoot);
    }
}
