/*
 * Binds notifications to recycler rows and lets them be filtered. `notificationList` is the list
 * shown on screen, which the filter replaces, and `currentList` keeps the full list given at
 * construction so that filtering always searches everything. Row taps and long presses are turned
 * from a position into the item shown there and raised as events. Completed notifications get
 * smaller regular text, and the rest get larger bold text.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Notification;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List
{
    public class NotificationListAdapter : RecyclerView.Adapter, IFilterable
    {
        const string COMPLETED = "completed";
        INotificationAdapterView fragmentView;
        /// <summary>
        /// Row positions index into this list. It changes only through `setNotificationList`, and
        /// the caller then has to notify the adapter.
        /// </summary>
        public JavaList<ListNotifications> notificationList;
        /// <summary>
        /// This holds the list passed to the constructor and is never reassigned, so clearing the
        /// filter query brings back every original item.
        /// </summary>
        public readonly JavaList<ListNotifications> currentList;

        public event EventHandler<ListNotifications> OnItemClicked;
        public event EventHandler<ListNotifications> OnLongItemClicked;

        public override int ItemCount => notificationList.Size();
        /// <summary>
        /// Each read builds a new filter and resets the static adapter and source list in
        /// `NotificationFilter`.
        /// </summary>
        public Filter Filter => NotificationFilter.newInstance(this, currentList);

        class NotificationViewHolder : RecyclerView.ViewHolder
        {
            public TextView subititleText { get; private set; }
            public TextView descriptionText { get; private set; }
            public TextView dateText { get; private set; }

            public NotificationViewHolder(View itemView, Action<int> listener, Action<int> longlistener) : base(itemView)
            {
                subititleText = itemView.FindViewById<TextView>(Resource.Id.item_subtitle);
                descriptionText = itemView.FindViewById<TextView>(Resource.Id.item_text);
                dateText = itemView.FindViewById<TextView>(Resource.Id.item_position);

                // `LayoutPosition` is read when the click happens, so a recycled holder reports
                // the row it shows at that moment.
                itemView.Click += (s, e) => listener(LayoutPosition);
                itemView.LongClick += (s, e) => longlistener(LayoutPosition);
            }
        }

        public NotificationListAdapter(JavaList<ListNotifications> notificationList, INotificationAdapterView fragmentView)
        {
            this.notificationList = notificationList;
            this.currentList = notificationList;
            this.fragmentView = fragmentView;
        }

        public void UpdateItemInList(ListNotifications notification)
        {
            // The lookup searches the displayed list, so the refreshed index matches the current
            // filtered view.
            var index = notificationList.IndexOf(notification);
            NotifyItemChanged(index);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var model = notificationList[position];
            var notificationViewHolder = holder as NotificationViewHolder;
            notificationViewHolder.subititleText.Text = model.Asunto;
            notificationViewHolder.descriptionText.Text = model.Mensaje;
            notificationViewHolder.dateText.Text = model.FechaEnvio;

            // Both branches set the size and style, because a recycled holder would otherwise keep
            // the look of its last item. Completed items use 15/11 regular text and the others use
            // 18/12 bold text.
            if (model.Estado.ToLower().Equals(COMPLETED))
            {
                notificationViewHolder.subititleText.TextSize = 15;
                notificationViewHolder.dateText.TextSize = 11;
                notificationViewHolder.dateText.SetTypeface(notificationViewHolder.dateText.Typeface, TypefaceStyle.Normal);
                notificationViewHolder.subititleText.SetTypeface(notificationViewHolder.subititleText.Typeface, TypefaceStyle.Normal);
            }
            else
            {
                notificationViewHolder.subititleText.TextSize = 18;
                notificationViewHolder.dateText.TextSize = 12;
                notificationViewHolder.dateText.SetTypeface(notificationViewHolder.dateText.Typeface, TypefaceStyle.Bold);
                notificationViewHolder.subititleText.SetTypeface(notificationViewHolder.subititleText.Typeface, TypefaceStyle.Bold);
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.notification_item_layout, parent, false);
            return new NotificationListAdapter.NotificationViewHolder(itemView, OnClickListener, OnLongClickListener);
        }

        void OnClickListener(int position)
        {
            // The position maps into the displayed list, so under a filter the tapped filtered
            // item is reported.
            OnItemClicked(this, notificationList[position]);
        }

        void OnLongClickListener(int position)
        {
            OnLongItemClicked(this, notificationList[position]);
        }

        public void setNotificationList(JavaList<ListNotifications> filteredNotificationList)
        {
            notificationList = filteredNotificationList;
        }

        /// <summary>
        /// Runs after each filter pass to show or hide the fragment's no-results message based on
        /// the new list size.
        /// </summary>
        public void validateFilter()
        {
            if (notificationList.Count == 0)
            {
                fragmentView?.ShowEmptyFilter();
                return;
            }

            fragmentView?.HideEmptyFilter();
        }
    }
}
