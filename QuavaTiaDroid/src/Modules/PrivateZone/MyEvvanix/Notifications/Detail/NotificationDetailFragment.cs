using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Response.Notification;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.Detail
{
    /// <summary>
    /// One notification: subject, date, type and message. The item comes as JSON in the
    /// NOTIFICATION argument; back returns to the list.
    /// </summary>
    public class NotificationDetailFragment : BaseFragment, INotificationDetailView
    {
        private const string NOTIFICATION = "NOTIFICATION";

        private ListNotifications item;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;
        private TextView subjectTextView;
        private TextView dateTextView;
        private TextView typeTextView;
        private TextView messageTextView;

        /// <summary>
        /// Arguments set before attaching survive fragment recreation, so the item is read from
        /// them, not from a field.
        /// </summary>
        public static NotificationDetailFragment NewInstance(ListNotifications item)
        {
            var fragment = new NotificationDetailFragment();
            // GetNotificationBundle touches no fragment state, so a fresh instance can build its
            // own arguments.
            fragment.Arguments = fragment.GetNotificationBundle(item);
            return fragment;
        }

        /// <summary>
        /// Arguments for a notification; the host also uses it to show another item in a reused
        /// fragment.
        /// </summary>
        public Bundle GetNotificationBundle(ListNotifications notification)
        {
            var bundle = new Bundle();
            // Only these six fields travel. The property names match ListNotifications so they map
            // back on deserialization. Renaming one silently leaves it empty, and all other fields
            // come back as defaults.
            bundle.PutString(NOTIFICATION, JsonConvert.SerializeObject(new
            {
                notification.IdNotificacion,
                notification.Asunto,
                notification.FechaEnvio,
                notification.TipoNotificacion,
                notification.Mensaje,
                notification.Estado
            }));
            return bundle;
        }

        public override int ProvideLayoutId() => Resource.Layout.fragment_notification_detail;

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            subjectTextView = view.FindViewById<TextView>(Resource.Id.notificationSubtitleTextView);
            dateTextView = view.FindViewById<TextView>(Resource.Id.notificationDateTextView);
            typeTextView = view.FindViewById<TextView>(Resource.Id.notificationTypeTextView);
            messageTextView = view.FindViewById<TextView>(Resource.Id.notificationDescriptionTextView);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            titleTextView.Text = Resources.GetString(Resource.String.notifications_toolbar_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => DoBack();
            ShowLoadingView();
            GetNotificationItem();
            ShowNotificationItem();
            HideLoadingView();
        }

        public void GetNotificationItem()
        {
            // Arguments must hold NOTIFICATION, as built by NewInstance or GetNotificationBundle.
            item = JsonConvert.DeserializeObject<ListNotifications>(Arguments.GetString(NOTIFICATION));
        }

        public void ShowNotificationItem()
        {
            subjectTextView.Text = item.Asunto;
            // The send date is shown as received, without formatting.
            dateTextView.Text = item.FechaEnvio;
            typeTextView.Text = item.TipoNotificacion;
            messageTextView.Text = item.Mensaje;
        }

        public void ShowLoadingView()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoadingView()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void DoBack()
        {
            (Activity as NotificationActivity)?.ShowNotificationList();
        }
    }
}
