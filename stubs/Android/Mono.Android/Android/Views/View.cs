// Stand-in for Android.Views.View (Mono.Android): a view of the stand-in device. It keeps its state
// (id, visibility, enabled, focus, layout params) and raises its events; the device's host lists and
// drives views through Android.Host.Device.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        EventHandler click;
        ViewStates visibility = ViewStates.Visible;
        bool enabled = true;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public Context Context { get; }

        public virtual int Id { get; set; } = -1;

        public Java.Lang.Object Tag { get; set; }

        public bool Post(Action action)
        {
            Device.Loop.Post(action);
            return true;
        }

        public IViewParent Parent { get; internal set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set => visibility = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public bool Activated { get; set; }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public Drawable Background { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public ScrollbarStyles ScrollBarStyle { get; set; }

        public bool ScrollbarFadingEnabled { get; set; }

        public bool HasOnClickListeners => click != null;

        public bool IsFocused => Root?.Focused == this;

        /// <summary>
        /// True only when this view itself holds focus; on Android HasFocus is also true when a
        /// descendant holds it.
        /// </summary>
        public bool HasFocus => IsFocused;

        public IBinder WindowToken => Root?.Token;

        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                {
                    if (v.visibility != ViewStates.Visible) return false;
                    if (v is DecorView decor) return decor.Attached;
                    if (v.Parent is ViewGroup group && !group.ShowsChild(v)) return false;
                }
                return false;
            }
        }

        public event EventHandler Click
        {
            add
            {
                click += value;
                Clickable = true;
            }
            remove => click -= value;
        }

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<KeyEventArgs> KeyPress;

        public event EventHandler<TouchEventArgs> Touch;

        public T FindViewById<T>(int id) where T : View => Cast<T>(FindViewById(id), id);

        public View FindViewById(int id)
        {
            if (id == -1) return null;
            if (Id == id) return this;
            foreach (var child in ChildViews)
            {
                var found = child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }

        public virtual bool PerformClick()
        {
            var handler = click;
            if (handler == null) return false;
            handler(this, EventArgs.Empty);
            return true;
        }

        public bool RequestFocus()
        {
            if (!Focusable && !FocusableInTouchMode) return false;
            Root?.SetFocus(this);
            return Root != null;
        }

        public void ClearFocus()
        {
            if (IsFocused) Root.SetFocus(null);
        }

        public void SetBackgroundResource(int resid)
        {
            Background = new Drawable(resid);
        }

        /// <summary>
        /// The color is ignored here: the background becomes the same Drawable as resource 0, where
        /// Android sets a drawable of that color.
        /// </summary>
        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            Background = new Drawable(0);
        }

        /// <summary>
        /// Empty here; on Android it sets the gravity of the foreground drawable.
        /// </summary>
        public void SetForegroundGravity(GravityFlags gravity)
        {
        }

        /// <summary>
        /// Empty here; Android runs the animation on the view.
        /// </summary>
        public void StartAnimation(Animation animation)
        {
        }

        /// <summary>
        /// Always false here, as if no view could scroll; Android answers from the view's scroll
        /// offset and range.
        /// </summary>
        public bool CanScrollVertically(int direction) => false;

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            touchListener = listener;
        }

        IOnTouchListener touchListener;

        internal DecorView Root
        {
            get
            {
                View v = this;
                while (v.Parent is View parent) v = parent;
                return v as DecorView;
            }
        }

        internal virtual IEnumerable<View> ChildViews => Array.Empty<View>();

        internal void RaiseFocusChange(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));

        // A touch (a swipe) offered to the view's touch listener and Touch handlers; true when they
        // consumed it.
        internal bool OfferTouch()
        {
            if (touchListener != null && touchListener.OnTouch(this, new MotionEvent())) return true;
            var handler = Touch;
            if (handler == null) return false;
            var args = new TouchEventArgs(true, new MotionEvent());
            handler(this, args);
            return args.Handled;
        }

        // What a tap on the view does: the tap goes to the view, or to the nearest clickable parent.
        internal virtual void Tap() => PerformClick();

        internal virtual bool TakesTaps => Clickable;

        // Fills in what the host sees of the view.
        internal virtual void Describe(ViewInfo info)
        {
        }

        internal static T Cast<T>(View view, int id) where T : View
        {
            if (view == null || view is T typed) return (T)view;
            throw new InvalidCastException($"View {Device.Resources?.Describe(id) ?? id.ToString()} is a {view.GetType().FullName}, not a {typeof(T).FullName} (check the layout).");
        }

        public interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) => HasFocus = hasFocus;

            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) => Handled = handled;

            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }
    }
}
