// Stand-in for Android.App.AlertDialog (Mono.Android): a dialog with a title, a message and up to
// three buttons (ids android:button1 positive, button2 negative, button3 neutral).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        string message;
        View customView;
        bool created;

        protected AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message)
        {
            this.message = message;
            if (created) Decor.FindViewById<TextView>(Android.Resource.Id.Message).Text = message;
        }

        public void SetView(View view) => customView = view;

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(-1, text, handler);

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler);

        /// <summary>
        /// The stub builds the views on demand, so a button comes back even before Show, whereas
        /// Android gives null until the dialog has been created.
        /// </summary>
        public Button GetButton(int whichButton)
        {
            EnsureCreated();
            return Decor.FindViewById<Button>(ButtonId(whichButton));
        }

        static int ButtonId(int which) => which == -1 ? Android.Resource.Id.Button1 : which == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;

        internal override void EnsureCreated()
        {
            if (created) return;
            created = true;
            var panel = new LinearLayout(Context);
            if (TitleText != null) panel.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = TitleText });
            if (message != null) panel.AddView(new TextView(Context) { Id = Android.Resource.Id.Message, Text = message });
            if (customView != null) panel.AddView(customView);
            foreach (var which in new[] { -3, -2, -1 })
            {
                if (!buttons.TryGetValue(which, out var entry)) continue;
                var button = new Button(Context) { Id = ButtonId(which), Text = entry.Text };
                button.Click += (s, e) =>
                {
                    entry.Handler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                };
                panel.AddView(button);
            }
            SetContentView(panel);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

            public Builder(Context context) => this.context = context;

            /// <summary>
            /// The theme resource is ignored here, whereas Android styles the dialog with it.
            /// </summary>
            public Builder(Context context, int themeResId) => this.context = context;

            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));

            public Builder SetTitle(int titleId) => Step(d => d.SetTitle(titleId));

            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));

            public Builder SetMessage(int messageId) => Step(d => d.SetMessage(context.GetString(messageId)));

            public Builder SetView(View view) => Step(d => d.SetView(view));

            public Builder SetCancelable(bool cancelable) => Step(d => d.SetCancelable(cancelable));

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(-1, text, handler));

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(-2, text, handler));

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(-3, text, handler));

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                foreach (var step in steps) step(dialog);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            Builder Step(Action<AlertDialog> step)
            {
                steps.Add(step);
                return this;
            }
        }
    }
}
