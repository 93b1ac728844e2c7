// Part of the stand-in device (not an Android API): the root view of a window (an activity's or a
// dialog's), holding the content view and the window's focus.
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Android.Host
{
    internal sealed class DecorView : FrameLayout
    {
        public DecorView(Context context, object owner) : base(context)
        {
            Owner = owner;
        }

        // The Activity or Dialog the window belongs to.
        public object Owner { get; }

        public bool Attached { get; set; }

        public Android.Views.View Focused { get; private set; }

        public IBinder Token { get; } = new Binder();

        public void SetFocus(Android.Views.View view)
        {
            if (Focused == view) return;
            var old = Focused;
            Focused = view;
            old?.RaiseFocusChange(false);
            view?.RaiseFocusChange(true);
        }

        public void SetContent(Android.Views.View content)
        {
            RemoveAllViews();
            if (content != null) AddView(content);
        }
    }
}
