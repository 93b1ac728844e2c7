// Stand-in for Android.App.Dialog (Mono.Android): a window shown on top of its activity on the
// stand-in device until it is dismissed.
using System;
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        DecorView decor;
        Window window;
        bool cancelable = true;
        bool hidden;

        public Dialog(Context context) : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            Context = context;
            ThemeResId = themeResId;
        }

        public Context Context { get; }

        public Window Window => window ?? (window = new Window(Decor));

        public bool IsShowing { get; private set; }

        internal int ThemeResId { get; }

        internal string TitleText { get; private set; }

        internal DecorView Decor => decor ?? (decor = new DecorView(Context, this));

        internal Activity OwnerActivity => Context as Activity;

        internal bool Cancelable => cancelable;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        public T FindViewById<T>(int id) where T : View => View.Cast<T>(FindViewById(id), id);

        public View FindViewById(int id)
        {
            EnsureCreated();
            return Decor.FindViewById(id);
        }

        public void SetContentView(int layoutResID) => Decor.SetContent(Inflater.Inflate(Context, layoutResID, Decor, false));

        public void SetContentView(View view) => Decor.SetContent(view);

        public void SetCancelable(bool flag) => cancelable = flag;

        /// <summary>
        /// The flag is dropped in this stub, whereas on Android true makes a touch outside the
        /// window cancel the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public virtual void SetTitle(int titleId) => TitleText = Context.GetString(titleId);

        public virtual void SetTitle(string title) => TitleText = title;

        public virtual void Show()
        {
            EnsureCreated();
            if (IsShowing && !hidden) return;
            Device.Windows.Show(this);
            var first = !IsShowing;
            IsShowing = true;
            hidden = false;
            Decor.Attached = true;
            if (first) ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Hide()
        {
            if (!IsShowing) return;
            hidden = true;
            Decor.Attached = false;
            Device.Windows.Hide(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            hidden = false;
            Decor.Attached = false;
            Device.Windows.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        // AlertDialog builds its views the first time it is shown or searched.
        internal virtual void EnsureCreated()
        {
        }
    }
}
