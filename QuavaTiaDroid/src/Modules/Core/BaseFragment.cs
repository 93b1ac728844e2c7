/*
 * Abstract fragment base. Its OnCreateView inflates the subclass layout and hands the view to
 * FindViews, so subclasses only bind their widgets. It also forwards analytics calls, hides the
 * soft keyboard and stores a ViewStateComponent.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using QuavaTia.Droid.Modules.Analytics;
using QuavaTia.Droid.Modules.Components.ViewState;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.Core
{
    public abstract class BaseFragment : Fragment
    {
        private ViewStateComponent viewStateComponent;

        public abstract int ProvideLayoutId();

        public abstract void FindViews(View view);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false: the container only supplies layout params, and the fragment
            // manager attaches the returned view itself.
            View view = inflater.Inflate(ProvideLayoutId(), container, false);
            // FindViews runs before the view is returned, so subclass widget fields are bound
            // before any later lifecycle callback uses them.
            FindViews(view);
            return view;
        }

        public void SendAnalyticsScreen(Activity activity, string screenName)
        {
            AnalyticsAndroid.SendScreen(activity, screenName);
        }

        public void SendAnalyticsEvent(string eventId, string paramName, string value)
        {
            AnalyticsAndroid.SendEvent(eventId, paramName, value);
        }

        public void HideKeyboard()
        {
            // Activity is null when the fragment is not attached, so call this only while
            // attached.
            InputMethodManager inputManager = (InputMethodManager)this.Activity.GetSystemService(Context.InputMethodService);
            // The null-conditional passes a null token when nothing has focus instead of throwing.
            inputManager.HideSoftInputFromWindow(this.Activity.CurrentFocus?.WindowToken, HideSoftInputFlags.None);
        }

        public void SetViewState(ViewStateComponent viewStateComponent)
        {
            this.viewStateComponent = viewStateComponent;
        }
    }
}
