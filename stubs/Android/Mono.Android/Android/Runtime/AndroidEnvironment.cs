// Stand-in for Android.Runtime.AndroidEnvironment (Mono.Android): an exception that escapes a callback
// on the UI thread is first offered to UnhandledExceptionRaiser; if no handler marks it handled the
// stand-in device reports it as a crash.
using System;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        internal static bool Raise(Exception exception)
        {
            var handler = UnhandledExceptionRaiser;
            if (handler == null) return false;
            var args = new RaiseThrowableEventArgs(exception);
            handler(null, args);
            return args.Handled;
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception) => Exception = exception;

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
