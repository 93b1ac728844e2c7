// Part of the stand-in device (not an Android API): the one UI thread of the device, with the
// SynchronizationContext that activity callbacks, await continuations, RunOnUiThread and
// Handler.Post/PostDelayed run on, and the notion of "idle" the host waits for.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.Host
{
    internal sealed class UiLoop
    {
        // Delayed work due later than this is not waited for by WaitIdle.
        static readonly TimeSpan IdleHorizon = TimeSpan.FromSeconds(3);
        // How long the device must stay quiet before it counts as idle (a continuation may be on
        // its way from the thread pool).
        static readonly TimeSpan SettleTime = TimeSpan.FromMilliseconds(80);
        // After an HTTP response the app still reads the body and its continuation comes back to the
        // UI thread; the device waits this long after the last response before it counts as idle.
        static readonly TimeSpan NetworkSettleTime = TimeSpan.FromMilliseconds(300);

        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<Delayed> delayed = new List<Delayed>();
        readonly Thread thread;
        long sequence;
        bool busy;
        bool stopping;
        int asyncOperations;
        int hostWaits;
        DateTime lastActivity = DateTime.UtcNow;

        public UiLoop()
        {
            Context = new UiSynchronizationContext(this);
            thread = new Thread(Run) { IsBackground = true, Name = "device-ui" };
            thread.Start();
        }

        public UiSynchronizationContext Context { get; }

        public bool IsUiThread => Thread.CurrentThread == thread;

        public void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void PostDelayed(Action action, long delayMillis, object owner)
        {
            lock (gate)
            {
                delayed.Add(new Delayed(DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), sequence++, action, owner));
                Monitor.PulseAll(gate);
            }
        }

        public void RemoveCallbacks(object owner, Action action)
        {
            lock (gate)
            {
                delayed.RemoveAll(d => d.Owner == owner && (action == null || d.Action == action));
            }
        }

        // Runs host code on the UI thread and waits for it; exceptions come back to the caller.
        public T Send<T>(Func<T> func)
        {
            if (IsUiThread) return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public void Send(Action action) => Send<object>(() =>
        {
            action();
            return null;
        });

        public void OperationStarted()
        {
            Interlocked.Increment(ref asyncOperations);
        }

        public void OperationCompleted()
        {
            Interlocked.Decrement(ref asyncOperations);
            lock (gate)
            {
                lastActivity = DateTime.UtcNow;
                Monitor.PulseAll(gate);
            }
        }

        // The app waits for the host (a fingerprint prompt): the async void method waiting for the
        // answer does not keep the device busy.
        public void HostWaitStarted() => Interlocked.Increment(ref hostWaits);

        public void HostWaitEnded()
        {
            Interlocked.Decrement(ref hostWaits);
            lock (gate)
            {
                lastActivity = DateTime.UtcNow;
                Monitor.PulseAll(gate);
            }
        }

        public bool WaitIdle(TimeSpan timeout)
        {
            if (IsUiThread) throw new InvalidOperationException("WaitIdle cannot run on the device's UI thread.");
            var end = DateTime.UtcNow + timeout;
            lock (gate)
            {
                while (true)
                {
                    var now = DateTime.UtcNow;
                    var pending = busy || queue.Count > 0 || Volatile.Read(ref asyncOperations) > Volatile.Read(ref hostWaits) || NetworkWatch.InFlight > 0
                        || delayed.Exists(d => d.Due <= now + IdleHorizon);
                    var quiet = TimeSpan.FromTicks(Math.Min((now - lastActivity - SettleTime).Ticks, (now - NetworkWatch.LastResponse - NetworkSettleTime).Ticks));
                    if (!pending && quiet >= TimeSpan.Zero) return true;
                    if (now >= end) return false;
                    var wait = pending ? TimeSpan.FromMilliseconds(20) : -quiet;
                    if (wait > end - now) wait = end - now;
                    if (wait < TimeSpan.FromMilliseconds(1)) wait = TimeSpan.FromMilliseconds(1);
                    Monitor.Wait(gate, wait);
                }
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                stopping = true;
                Monitor.PulseAll(gate);
            }
            if (!IsUiThread) thread.Join(TimeSpan.FromSeconds(5));
        }

        void Run()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        if (stopping) return;
                        if (queue.Count > 0)
                        {
                            next = queue.Dequeue();
                            break;
                        }
                        var now = DateTime.UtcNow;
                        Delayed first = null;
                        foreach (var d in delayed)
                            if (first == null || d.Due < first.Due || (d.Due == first.Due && d.Sequence < first.Sequence)) first = d;
                        if (first != null && first.Due <= now)
                        {
                            delayed.Remove(first);
                            next = first.Action;
                            break;
                        }
                        if (first != null) Monitor.Wait(gate, first.Due - now);
                        else Monitor.Wait(gate);
                    }
                    busy = true;
                }
                Guard(next);
                lock (gate)
                {
                    busy = false;
                    lastActivity = DateTime.UtcNow;
                    Monitor.PulseAll(gate);
                }
            }
        }

        // Runs app code; what escapes it is what would crash the app on a phone.
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (!Android.Runtime.AndroidEnvironment.Raise(ex)) Device.ReportCrash(ex);
            }
        }

        sealed class Delayed
        {
            public Delayed(DateTime due, long sequence, Action action, object owner)
            {
                Due = due;
                Sequence = sequence;
                Action = action;
                Owner = owner;
            }

            public DateTime Due { get; }
            public long Sequence { get; }
            public Action Action { get; }
            public object Owner { get; }
        }
    }

    internal sealed class UiSynchronizationContext : SynchronizationContext
    {
        readonly UiLoop loop;

        public UiSynchronizationContext(UiLoop loop) => this.loop = loop;

        public override void Post(SendOrPostCallback d, object state) => loop.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (loop.IsUiThread) d(state);
            else loop.Send(() => d(state));
        }

        public override void OperationStarted() => loop.OperationStarted();

        public override void OperationCompleted() => loop.OperationCompleted();

        public override SynchronizationContext CreateCopy() => this;
    }

    // Counts the HTTP requests in flight in this process (HttpClient's diagnostic events), so that
    // the device is not called idle while the app waits for the backend.
    internal static class NetworkWatch
    {
        static int inFlight;
        static long lastResponse;
        static bool started;

        public static int InFlight => Volatile.Read(ref inFlight);

        public static DateTime LastResponse => new DateTime(Interlocked.Read(ref lastResponse), DateTimeKind.Utc);

        public static void Start()
        {
            if (started) return;
            started = true;
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name != "HttpHandlerDiagnosticListener") return;
                listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                {
                    if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref inFlight);
                    else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    {
                        Interlocked.Exchange(ref lastResponse, DateTime.UtcNow.Ticks);
                        Interlocked.Decrement(ref inFlight);
                    }
                }), (name, a, b) => name.StartsWith("System.Net.Http.HttpRequestOut", StringComparison.Ordinal));
            }));
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;

            public Observer(Action<T> next) => this.next = next;

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }

            public void OnNext(T value) => next(value);
        }
    }
}
