/*
 * Hosts the notification list and detail fragments in one container and switches between them by
 * adding, showing or hiding them instead of replacing them. `activeFragment` tracks the visible
 * one so the next switch can hide it. The presenter asks for the list on creation, and tapping an
 * item goes through the presenter to the detail view. Back from the detail returns to the list,
 * and back from the list leaves the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Data.models.Response.Notification;
using Data.models.Session;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.Detail;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications
{
    /// <summary>
    /// Declaring orientation and screen-size changes means the activity is not recreated on
    /// rotation, and the screen is locked to portrait.
    /// </summary>
    [Activity(Label = "NotificationActivity", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class NotificationActivity : BaseActivity, INotificationView
    {
        NotificationPresenter presenter;
        AndroidX.Fragment.App.Fragment activeFragment;
        public override int ProvideLayoutId() => Resource.Layout.notification_fragment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // When fragments are restored after re-creation, a visible detail fragment is taken as
            // active so that showing the list next will hide it.
            if (savedInstanceState != null)
            {
                var restoredDetail = SupportFragmentManager.FindFragmentByTag(
                    nameof(NotificationDetailFragment)
                );
                if (restoredDetail != null && !restoredDetail.IsHidden)
                {
                    activeFragment = restoredDetail;
                }
            }
            presenter = new NotificationPresenter(this);
            // This goes through the presenter to `ShowNotificationList`, which reuses the tagged
            // list fragment if the fragment manager already restored it.
            presenter.LoadNotificationList();

        }

        protected override void OnResume()
        {
            base.OnResume();
            this.SendAnalyticsScreen(this, "Notificaciones - Listado");
        }

        public void onClickedDetail(ListNotifications item)
        {
            SendAnalyticsEvent(
                "Notificaciones",
                "Tap",
                "Detalle de notificación"
            );

            presenter.OnClickedDetail(item);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public void ShowNotificationList()
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            var fragment = SupportFragmentManager.FindFragmentByTag(
                nameof(NotificationListFragment)
            );

            // The list fragment is added once under its class-name tag and later only shown, so
            // its state survives switching to the detail and back.
            if (fragment == null)
            {
                fragment = NotificationListFragment.NewInstance();
                transaction.Add(Resource.Id.fragmentContainer, fragment, nameof(NotificationListFragment));
            } else
            {
                transaction.Show(fragment);
            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }

            transaction.Commit();

            // The commit is asynchronous, but the field is updated at once so the next switch
            // hides this fragment.
            activeFragment = fragment;
        }

        public override void OnBackPressed()
        {
            // Only the list lets the default back behaviour close the activity; from any other
            // fragment, back returns to the list.
            if (activeFragment is NotificationListFragment)
            {
                base.OnBackPressed();
            } else
            {
                ShowNotificationList();
            }
        }

        public void ShowNotificationDetail(ListNotifications item)
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            var fragment = SupportFragmentManager.FindFragmentByTag(
               nameof(NotificationDetailFragment)
            );

            if (fragment == null)
            {
                fragment = NotificationDetailFragment.NewInstance(item);
                transaction.Add(Resource.Id.fragmentContainer, fragment, nameof(NotificationDetailFragment));
            } else
            {
                // An existing detail fragment gets new arguments and is detached and attached
                // again so it rebuilds its view for the new item.
                fragment.Arguments = ((NotificationDetailFragment)fragment).GetNotificationBundle(item);
                transaction.Detach(fragment);
                transaction.Attach(fragment);
                transaction.Show(fragment);

            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }

            // The detail screen is reported to analytics each time a detail is shown, in addition
            // to the list screen sent from `OnResume`.
            this.SendAnalyticsScreen(this, "Notificaciones - Detalle");

            transaction.Commit();
            activeFragment = fragment;
        }
    }
}
