// Stand-in for Android.Util.Log (Mono.Android): logcat goes to the device's log.
namespace Android.Util
{
    public static class Log
    {
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);

        public static int Debug(string tag, string msg) => Write("D", tag, msg);

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Warn(string tag, string msg) => Write("W", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            Host.Device.WriteLog(level + "/" + tag + ": " + msg);
            // Message length; Android's Log returns bytes written, tag included.
            return msg?.Length ?? 0;
        }
    }
}
