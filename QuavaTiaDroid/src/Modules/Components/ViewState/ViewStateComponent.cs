using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace QuavaTia.Droid.Modules.Components.ViewState
{
    /// <summary>
    /// Layout view that covers a piece of content with its state: loading, fail (with a retry) or a
    /// custom message. Hidden, the content under it shows. Used in layouts by its class name.
    /// </summary>
    public class ViewStateComponent : FrameLayout
    {
        private LinearLayout containerLayout;
        private LinearLayout loadingLayout;
        private LinearLayout stateLayout;
        private ImageView stateImageView;
        private TextView stateTitleTextView;
        private TextView stateMessageTextView;
        private Button actionButton;

        /// <summary>
        /// The load last started through ExecuteMethod; the fail state's retry runs it again.
        /// </summary>
        private Action lastMethod;
        private Action currentAction;

        public ViewStateComponent(Context context) : base(context)
        {
            Init(context);
        }

        public ViewStateComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        private void Init(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_state_component_layout, this, true);
            containerLayout = FindViewById<LinearLayout>(Resource.Id.viewStateComponentContainerLayout);
            loadingLayout = FindViewById<LinearLayout>(Resource.Id.stateLoadingLayout);
            stateLayout = FindViewById<LinearLayout>(Resource.Id.stateErrorLayout);
            stateImageView = FindViewById<ImageView>(Resource.Id.viewStateImageView);
            stateTitleTextView = FindViewById<TextView>(Resource.Id.viewStateTitleTextView);
            stateMessageTextView = FindViewById<TextView>(Resource.Id.viewStateMessageTextView);
            actionButton = FindViewById<Button>(Resource.Id.viewStateActionButton);
            // One handler for every state; each state sets the action it runs.
            actionButton.Click += (a, b) => currentAction?.Invoke();
        }

        /// <summary>
        /// Shows the loading state and runs the load; the load ends by calling one of the other
        /// states.
        /// </summary>
        public void ExecuteMethod(Action method)
        {
            lastMethod = method;
            ShowLoadingState();
            method();
        }

        public void ShowLoadingState()
        {
            containerLayout.Visibility = ViewStates.Visible;
            loadingLayout.Visibility = ViewStates.Visible;
            stateLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Image, title and message; an empty title or message is hidden, and the button shows only
        /// with both its text and its action.
        /// </summary>
        public void ShowCustomState(int imageResource, string title, string message, string actionText, Action action)
        {
            containerLayout.Visibility = ViewStates.Visible;
            loadingLayout.Visibility = ViewStates.Gone;
            stateLayout.Visibility = ViewStates.Visible;

            stateImageView.SetImageResource(imageResource);
            stateTitleTextView.Text = title;
            stateTitleTextView.Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible;
            stateMessageTextView.Text = message;
            stateMessageTextView.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;

            currentAction = action;
            actionButton.Text = actionText;
            actionButton.Visibility = string.IsNullOrEmpty(actionText) || action == null ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The generic error, whose button runs the last load again.
        /// </summary>
        public void ShowFailState()
        {
            ShowCustomState(Resource.Drawable.ic_state_error,
                Context.GetString(Resource.String.retry_title),
                Context.GetString(Resource.String.retry_description),
                Context.GetString(Resource.String.retry_button),
                lastMethod == null ? null : () => ExecuteMethod(lastMethod));
        }

        public void HideCurrentState()
        {
            containerLayout.Visibility = ViewStates.Gone;
        }
    }
}
