// Stand-in for Android.Gms.Tasks.Task (Xamarin.GooglePlayServices.Tasks): the result of a Play
// services call (Firebase and the Play libraries). On the stand-in device it completes after the
// current UI work, and its listeners hear it on the UI thread, as on Android.
using System.Collections.Generic;
using Android.App;

namespace Android.Gms.Tasks
{
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsComplete { get; }

        public abstract bool IsSuccessful { get; }

        public abstract bool IsCanceled { get; }

        public abstract Java.Lang.Object Result { get; }

        public abstract Java.Lang.Exception Exception { get; }

        public abstract Task AddOnCompleteListener(IOnCompleteListener listener);

        public abstract Task AddOnCompleteListener(Activity activity, IOnCompleteListener listener);

        public abstract Task AddOnSuccessListener(IOnSuccessListener listener);

        public abstract Task AddOnSuccessListener(Activity activity, IOnSuccessListener listener);

        public abstract Task AddOnFailureListener(IOnFailureListener listener);

        public abstract Task AddOnFailureListener(Activity activity, IOnFailureListener listener);
    }

    // The stand-in's one kind of task: done with a result (or failed) once the UI thread gets to it.
    internal sealed class DeviceTask : Task
    {
        readonly List<System.Action> waiting = new List<System.Action>();
        Java.Lang.Object result;
        Java.Lang.Exception exception;
        bool complete;

        DeviceTask()
        {
        }

        // A task that completes with the value of work, run on the UI thread after the current work.
        public static DeviceTask Run(System.Func<Java.Lang.Object> work)
        {
            var task = new DeviceTask();
            Host.Device.Loop.Post(() =>
            {
                try
                {
                    task.result = work();
                }
                catch (Java.Lang.Exception ex)
                {
                    task.exception = ex;
                }
                task.complete = true;
                foreach (var listener in task.waiting.ToArray()) listener();
                task.waiting.Clear();
            });
            return task;
        }

        public override bool IsComplete => complete;

        public override bool IsSuccessful => complete && exception == null;

        public override bool IsCanceled => false;

        public override Java.Lang.Object Result
        {
            get
            {
                if (!complete) throw new Java.Lang.IllegalStateException("Task is not yet complete");
                if (exception != null) throw new RuntimeExecutionException(exception);
                return result;
            }
        }

        public override Java.Lang.Exception Exception => exception;

        public override Task AddOnCompleteListener(IOnCompleteListener listener) => When(() => listener.OnComplete(this));

        public override Task AddOnCompleteListener(Activity activity, IOnCompleteListener listener) => AddOnCompleteListener(listener);

        public override Task AddOnSuccessListener(IOnSuccessListener listener) => When(() =>
        {
            if (exception == null) listener.OnSuccess(result);
        });

        public override Task AddOnSuccessListener(Activity activity, IOnSuccessListener listener) => AddOnSuccessListener(listener);

        public override Task AddOnFailureListener(IOnFailureListener listener) => When(() =>
        {
            if (exception != null) listener.OnFailure(exception);
        });

        public override Task AddOnFailureListener(Activity activity, IOnFailureListener listener) => AddOnFailureListener(listener);

        Task When(System.Action action)
        {
            if (complete) Host.Device.Loop.Post(action);
            else waiting.Add(action);
            return this;
        }
    }
}
