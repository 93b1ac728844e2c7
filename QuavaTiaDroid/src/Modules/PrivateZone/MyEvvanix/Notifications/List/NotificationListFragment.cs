using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Notification;
using Plugin.Connectivity;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List
{
    /// <summary>
    /// The user's notifications with a search text. A tap opens the detail and marks it read.
    /// The delete icon switches to delete mode, where a tap (or, at any time, a long press) asks
    /// to delete that notification.
    /// </summary>
    public class NotificationListFragment : BaseFragment, INotificationListView, INotificationAdapterView, DeleteNotifiationDialog.IDeleteNotificationView
    {
        private NotificationListPresenter presenter;
        private NotificationListAdapter adapter;
        private DeleteNotifiationDialog deleteDialog;
        private GenericDialog genericDialog;
        /// <summary>
        /// Set each time deletion is asked, and never cleared; the dialog callback reads it.
        /// </summary>
        private ListNotifications itemToDelete;
        /// <summary>
        /// Off at start, toggled by the delete icon, and switched off after a successful delete.
        /// </summary>
        private bool deleteMode;
        /// <summary>
        /// The state layout on screen (content, empty, no connection or retry); null before the
        /// first one.
        /// </summary>
        private View currentView;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private ImageView deleteImageView;
        private EditText notificationSearchEditText;
        private RecyclerView notificationRecyclerView;
        private LinearLayout notificationContentLinearLayout;
        private LinearLayout loadingRedLinearLayout;
        private LinearLayout notificationEmptyLinearLayout;
        private LinearLayout emptySearchLinearLayout;
        private LinearLayout notConnectionLinearLayout;
        private LinearLayout retryErrorLinearLayout;
        private TextView deleteModeTextView;
        private Button notConnectionRetryButton;
        private Button retryButton;

        public static NotificationListFragment NewInstance() => new NotificationListFragment();

        public override int ProvideLayoutId() => Resource.Layout.fragment_notification_list;

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            deleteImageView = view.FindViewById<ImageView>(Resource.Id.deleteImageView);
            notificationSearchEditText = view.FindViewById<EditText>(Resource.Id.notificationSearchEditText);
            notificationRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.notificationRecyclerView);
            notificationContentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notificationContentLinearLayout);
            loadingRedLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            notificationEmptyLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notificationEmptyLinearLayout);
            emptySearchLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emptySearchLinearLayout);
            notConnectionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notConnectionLinearLayout);
            retryErrorLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.retryErrorLinearLayout);
            deleteModeTextView = view.FindViewById<TextView>(Resource.Id.deleteModeTextView);
            notConnectionRetryButton = view.FindViewById<Button>(Resource.Id.notConnectionRetryButton);
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new NotificationListPresenter(this);
            deleteDialog = new DeleteNotifiationDialog(this, Activity);
            genericDialog = new GenericDialog(Activity, Resources.GetString(Resource.String.notifications_delete_error_text));
            notificationRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));

            titleTextView.Text = Resources.GetString(Resource.String.notifications_toolbar_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            deleteImageView.Click += (sender, e) => presenter.OnClickedDeleteButton();
            notConnectionRetryButton.Click += (sender, e) => presenter.ValidateConnection();
            retryButton.Click += (sender, e) => presenter.GetNotificationList();
            // Before the list loads the adapter is null, so typing filters nothing.
            notificationSearchEditText.TextChanged += (sender, e) => adapter?.Filter.InvokeFilter(notificationSearchEditText.Text);

            presenter.ValidateConnection();
        }

        public void ShowLoadingView()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoadingView()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void ShowNotificationContent(List<ListNotifications> notificationList)
        {
            // A new adapter on each load; handlers are attached to it alone, and the previous one
            // is dropped.
            adapter = new NotificationListAdapter(new JavaList<ListNotifications>(notificationList), this);
            adapter.OnItemClicked += (sender, item) => OnItemClicked(item);
            adapter.OnLongItemClicked += (sender, item) => AskDelete(item);
            notificationRecyclerView.SetAdapter(adapter);
            // Clearing the text fires TextChanged. The adapter is already the new one, so the
            // filter is reset on the fresh list.
            notificationSearchEditText.Text = string.Empty;
            // The new state is shown before the previous one is hidden, then recorded as current.
            // The other states follow the same order.
            notificationContentLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notificationContentLinearLayout);
            currentView = notificationContentLinearLayout;
        }

        private void OnItemClicked(ListNotifications item)
        {
            // In delete mode a tap asks for deletion instead of opening the detail.
            if (deleteMode)
            {
                AskDelete(item);
                return;
            }
            presenter.OnNotificationItemClicked(item);
        }

        private void AskDelete(ListNotifications item)
        {
            itemToDelete = item;
            deleteDialog.ShowDialog();
        }

        public void OnDeleteClicked()
        {
            // A dialog confirmation without any prior request does nothing.
            if (itemToDelete != null)
            {
                presenter.DeleteNotication(itemToDelete);
            }
        }

        public void ShowNotificationEmpty()
        {
            notificationEmptyLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notificationEmptyLinearLayout);
            currentView = notificationEmptyLinearLayout;
        }

        public void ShowConnectionError()
        {
            notConnectionLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notConnectionLinearLayout);
            currentView = notConnectionLinearLayout;
        }

        public void ShowRetryError()
        {
            retryErrorLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(retryErrorLinearLayout);
            currentView = retryErrorLinearLayout;
        }

        /// <summary>
        /// Hides the state shown before, unless it is the one being shown.
        /// </summary>
        public void HideCurrentView(View newView)
        {
            // Skipping the same view keeps a state that is shown again from being hidden right
            // after.
            if (currentView != null && currentView != newView)
            {
                currentView.Visibility = ViewStates.Gone;
            }
        }

        public void ShowDeleteIcon()
        {
            deleteImageView.Visibility = ViewStates.Visible;
        }

        public void HideDeleteIcon()
        {
            deleteImageView.Visibility = ViewStates.Gone;
        }

        public bool HasConnection() => CrossConnectivity.Current.IsConnected;

        /// <summary>
        /// Toggles delete mode; while it is on, the hint above the list says a tap deletes.
        /// </summary>
        public void NavigateToDeleteNotification()
        {
            // Each tap on the icon switches the mode.
            deleteMode = !deleteMode;
            deleteModeTextView.Visibility = deleteMode ? ViewStates.Visible : ViewStates.Gone;
        }

        public void ShowDeleteError()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.notifications_delete_error_text));
            genericDialog.ShowDialog();
        }

        /// <summary>
        /// The list is loaded again, so the deleted notification disappears.
        /// </summary>
        public void ShowDeleteSuccess()
        {
            Toast.MakeText(Context, Resources.GetString(Resource.String.app4_notifications_delete_success_text), ToastLength.Short).Show();
            deleteMode = false;
            deleteModeTextView.Visibility = ViewStates.Gone;
            // Reloading the list sends it back through ShowNotificationContent, which also clears
            // the search.
            presenter.GetNotificationList();
        }

        public void NavigationToDetail(ListNotifications notification)
        {
            (Activity as NotificationActivity)?.onClickedDetail(notification);
        }

        public void UpdateItemInAdapter(ListNotifications notification)
        {
            adapter?.UpdateItemInList(notification);
        }

        public void DoBack()
        {
            // The list is the first screen of the activity, so back closes the whole activity.
            Activity.Finish();
        }

        public void ShowEmptyFilter()
        {
            // The empty-search message is separate from currentView and stays over whatever state
            // is shown.
            emptySearchLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideEmptyFilter()
        {
            emptySearchLinearLayout.Visibility = ViewStates.Gone;
        }

        public override void OnDestroy()
        {
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
