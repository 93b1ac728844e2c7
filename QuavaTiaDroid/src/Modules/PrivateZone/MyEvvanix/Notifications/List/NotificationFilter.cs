/*
 * Narrows the notification list to the items whose type, subject, message or send date contains
 * the typed text, ignoring case, and then hands the result back to the adapter. The adapter and
 * the full list live in static fields, so `newInstance` must run before any filtering, and each
 * call replaces them for every instance. Filtering fills `FilterResults`, and publishing swaps the
 * adapter's displayed list, updates the empty-result message and redraws the rows.
 */
using System;
using Android.Widget;
using Data.models.Response.Notification;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List
{
    public class NotificationFilter : Filter
    {
        /// <summary>
        /// These are static, so every filter shares the adapter and source list set by the latest
        /// `newInstance` call.
        /// </summary>
        static NotificationListAdapter adapter;
        static Android.Runtime.JavaList<ListNotifications> currentList;

        public static NotificationFilter newInstance(NotificationListAdapter adapter, Android.Runtime.JavaList<ListNotifications> currentList)
        {
            NotificationFilter.adapter = adapter;
            NotificationFilter.currentList = currentList;
            return new NotificationFilter();
        }

        protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
        {
            var filterResults = new FilterResults();
            // A null or empty query returns the full source list, which restores the unfiltered
            // view.
            if (constraint != null && constraint.Length() > 0)
            {
                var filterString = constraint.ToString().ToUpper();
                var filteredList = new Android.Runtime.JavaList<ListNotifications>();

                for (int i = 0; i < currentList.Size(); i++)
                {
                    var item = currentList[i];

                    // A null field never matches, because `?.` yields null and `null == true` is
                    // false. For example, the query "pago" becomes "PAGO" and matches a subject of
                    // "Pago recibido".
                    if (item.TipoNotificacion?.ToUpper().Contains(filterString.ToString().ToUpper()) == true
                        || item.Asunto?.ToUpper().Contains(filterString.ToString().ToUpper()) == true
                        || item.Mensaje?.ToUpper()?.Contains(filterString.ToString().ToUpper()) == true
                        || item.FechaEnvio?.ToUpper().Contains(filterString.ToString().ToUpper()) == true)
                    {
                        filteredList.Add(item);
                    }
                }

                filterResults.Count = filteredList.Size();
                filterResults.Values = filteredList;
            }
            else
            {
                filterResults.Count = currentList.Count;
                filterResults.Values = currentList;
            }

            return filterResults;
        }

        protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
        {
            // The adapter's list is replaced first, so `validateFilter` counts the filtered items
            // before the redraw.
            adapter.setNotificationList((Android.Runtime.JavaList<ListNotifications>)results.Values);
            adapter.validateFilter();
            adapter.NotifyDataSetChanged();
        }
    }
}
