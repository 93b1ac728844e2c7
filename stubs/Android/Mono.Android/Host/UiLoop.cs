// Part of the stand-in device (not an Android API): the one UI thread of the device, with the
// SynchronizationContext that activity callbacks, await continuations, RunOnUiThread and
// Handler.Post/PostDelayed run on, and the notion of "idle" the host waits for: nothing queued
// or running on the UI thread, none of the app's work running on other threads, no HTTP request in
// flight and no delayed work due soon. An async method suspended on something only the user can
// complete (the TaskCompletionSource of a dialog, a click) leaves nothing of these behind, so it
// does not keep the device busy; one suspended on an HTTP call does, through the request, and the
// continuations it runs on the thread pool count as the app's work. A Task.Delay is not seen while
// it sleeps (the app's delayed UI work goes through Handler.PostDelayed, which is).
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
        // The app's flow: set on the UI thread, it goes with the ExecutionContext into the work the
        // app's code starts elsewhere (Task.Run, ConfigureAwait(false) continuations, the completions
        // of its requests, its timers and threads); a thread other than the UI thread that takes it
        // up is doing the app's work until it lets it go.
        static readonly AsyncLocal<UiLoop> AppFlow = new AsyncLocal<UiLoop>(FlowChanged);

        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<Delayed> delayed = new List<Delayed>();
        readonly Thread thread;
        long sequence;
        bool busy;
        bool stopping;
        int backgroundWork;
        long lastBackgroundWork;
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

        // Another thread takes up or lets go of the app's flow.
        static void FlowChanged(AsyncLocalValueChangedArgs<UiLoop> change)
        {
            if (!change.ThreadContextChanged) return;
            var left = change.PreviousValue;
            if (left != null && !left.IsUiThread)
            {
                Interlocked.Exchange(ref left.lastBackgroundWork, DateTime.UtcNow.Ticks);
                Interlocked.Decrement(ref left.backgroundWork);
            }
            var taken = change.CurrentValue;
            if (taken != null && !taken.IsUiThread) Interlocked.Increment(ref taken.backgroundWork);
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
                    var pending = busy || queue.Count > 0 || Volatile.Read(ref backgroundWork) > 0 || NetworkWatch.InFlight > 0
                        || delayed.Exists(d => d.Due <= now + IdleHorizon);
                    var lastWork = new DateTime(Math.Max(lastActivity.Ticks, Interlocked.Read(ref lastBackgroundWork)), DateTimeKind.Utc);
                    var quiet = TimeSpan.FromTicks(Math.Min((now - lastWork - SettleTime).Ticks, (now - NetworkWatch.LastResponse - NetworkSettleTime).Ticks));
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
            AppFlow.Value = this;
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
