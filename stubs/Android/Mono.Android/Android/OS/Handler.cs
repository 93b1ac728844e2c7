// Stand-in for Android.OS.Handler (Mono.Android): posts work to the device's UI thread.
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Host.Device.Loop.PostDelayed(action, 0, this);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Host.Device.Loop.PostDelayed(action, delayMillis, this);
            return true;
        }

        public void RemoveCallbacks(Action action) => Host.Device.Loop.RemoveCallbacks(this, action);

        /// <summary>
        /// Token ignored: drops all callbacks, which Android does only for null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => Host.Device.Loop.RemoveCallbacks(this, null);
    }
}
