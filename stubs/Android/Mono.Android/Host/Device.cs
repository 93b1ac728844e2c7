// Part of the stand-in device (not an Android API): the host's handle on the device. A host (the
// device console, the tests) starts the app with its launcher activity (after the app's
// [Application] class, if it has one) on a fresh device, looks at the screen, types, clicks, picks
// items, presses back, turns the network and the location off and on, sets the location, taps the
// map, hands in photos, answers the fingerprint prompt, loads pages in web views, restarts the app
// (keeping what it stored), and waits for the device to be idle. Commands run on the device's UI thread; what the app's code throws there
// is reported as a crash (Crashes, and a Crash event), as it would crash the app on a phone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Host
{
    public static class Device
    {
        static readonly List<Exception> crashes = new List<Exception>();
        static readonly List<string> externalIntents = new List<string>();
        static readonly List<string> openedFiles = new List<string>();
        static readonly List<string> webPages = new List<string>();
        static readonly List<string> analytics = new List<string>();
        static readonly List<string> crashReports = new List<string>();
        static readonly List<PhotoRequest> photoRequests = new List<PhotoRequest>();
        static bool network = true;
        static bool locationEnabled = true;
        static string pendingPhoto;
        static Assembly startedApp;
        static string[] startedFolders;

        internal static UiLoop Loop { get; private set; }

        internal static ResourceTable Resources { get; private set; }

        internal static Android.Content.Res.Resources AppResources { get; } = new Android.Content.Res.Resources();

        internal static Application Application { get; private set; } = new Application();

        internal static PackageManager Packages { get; } = new PackageManager();

        internal static ActivityManager Activities { get; private set; } = new ActivityManager();

        internal static WindowManager Windows { get; private set; } = new WindowManager();

        internal static Assembly AppAssembly { get; private set; }

        internal static LocationManager LocationManager { get; private set; } = new LocationManager();

        internal static NotificationManager Notifications { get; private set; } = new NotificationManager();

        internal static ContentResolver ContentResolver { get; } = new ContentResolver();

        // The device's position (Device.SetLocation), or null.
        internal static Location LastLocation { get; private set; }

        // What PackageManager reports for the app.
        public static string PackageName { get; set; } = "com.app";

        public static string VersionName { get; set; } = "1.0";

        // Everything the device reports: activities coming up, dialogs, toasts, intents for other
        // apps, crashes, the app closing, log lines. Raised on the UI thread.
        public static event Action<DeviceEvent> Changed;

        public static event Action<bool> NetworkChanged;

        // The device's network (Plugin.Connectivity reads it).
        public static bool Network
        {
            get => network;
            set
            {
                if (network == value) return;
                network = value;
                NetworkChanged?.Invoke(value);
            }
        }

        // The device's location switch (both providers); on by default.
        public static bool LocationEnabled
        {
            get => locationEnabled;
            set
            {
                if (locationEnabled == value) return;
                locationEnabled = value;
                if (Running) Loop.Send(() => UiLoop.Guard(() => LocationManager.EnabledChanged(value)));
            }
        }

        public static bool Running => Loop != null;

        public static IReadOnlyList<Exception> Crashes
        {
            get
            {
                lock (crashes) return crashes.ToList();
            }
        }

        // Intents for other apps (browser, settings, dialer, ...), as text.
        public static IReadOnlyList<string> ExternalIntents
        {
            get
            {
                lock (externalIntents) return externalIntents.ToList();
            }
        }

        // The files that other apps opened for the app (a PDF viewer given a link), as local paths.
        public static IReadOnlyList<string> OpenedFiles
        {
            get
            {
                lock (openedFiles) return openedFiles.ToList();
            }
        }

        // The pages that web views requested (the app's loads, the links and redirects they
        // followed), as addresses.
        public static IReadOnlyList<string> WebPages
        {
            get
            {
                lock (webPages) return webPages.ToList();
            }
        }

        internal static void RequestedPage(string url)
        {
            lock (webPages) webPages.Add(url);
        }

        // All toasts shown since the start.
        public static IReadOnlyList<string> Toasts => Windows.Toasts;

        // What the app reported to its analytics (Firebase events, Adobe states and actions), in order.
        public static IReadOnlyList<string> Analytics
        {
            get
            {
                lock (analytics) return analytics.ToList();
            }
        }

        // What the app reported to its crash reporting, in order.
        public static IReadOnlyList<string> CrashReports
        {
            get
            {
                lock (crashReports) return crashReports.ToList();
            }
        }

        // Answers an activity of another app started for a result (camera, file picker); without an
        // answer such an activity returns Canceled.
        public static Func<Intent, ExternalAnswer> ExternalActivity { get; set; }

        // Starts the app: its launcher activity (the one with [Activity(MainLauncher = true)]) on a
        // fresh device. resourceFolders are Resources folders (with layout/ and values/), the app's
        // first, then those of the libraries it uses.
        public static void Start(Assembly app, params string[] resourceFolders) => Start(app, Launcher(app), null, resourceFolders);

        // Stops the app and starts its launcher again on the same device: the preferences, the
        // secure storage and the Realm data (kept in the process) stay, as do the network, the
        // location and a photo handed in.
        public static void Restart()
        {
            if (startedApp == null) throw new DeviceException("The app was never started.");
            if (Running) Stop();
            Launch(startedApp, Launcher(startedApp), null, startedFolders);
        }

        // Starts the app with the given activity (and extras or data in the intent, if any) on a
        // fresh device: what the app stored on it before (SharedPreferences, with Xamarin.Essentials'
        // Preferences and SecureStorage, Firebase Remote Config defaults), its last known position
        // and a photo handed in are gone. The network and location switches stay as the host set
        // them. The Realm data is the callers' to wipe.
        public static void Start(Assembly app, Type activity, Intent intent, params string[] resourceFolders)
        {
            if (Running) Stop();
            SharedPreferences.Wipe();
            Firebase.RemoteConfig.FirebaseRemoteConfig.Instance.Wipe();
            LastLocation = null;
            lock (photoRequests) pendingPhoto = null;
            Launch(app, activity, intent, resourceFolders);
        }

        static Type Launcher(Assembly app)
        {
            var launcher = app.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true).ToList();
            if (launcher.Count != 1) throw new DeviceException($"{app.GetName().Name} has {launcher.Count} activities with MainLauncher = true; one is needed.");
            return launcher[0];
        }

        static void Launch(Assembly app, Type activity, Intent intent, string[] resourceFolders)
        {
            AppAssembly = app;
            startedApp = app;
            startedFolders = resourceFolders;
            Inflater.Reset();
            Resources = new ResourceTable(app, resourceFolders);
            Application = new Application();
            Activities = new ActivityManager();
            Windows = new WindowManager();
            LocationManager = new LocationManager();
            Notifications = new NotificationManager();
            FingerprintPrompt.Reset();
            lock (photoRequests) photoRequests.Clear();
            lock (crashes) crashes.Clear();
            lock (externalIntents) externalIntents.Clear();
            lock (openedFiles) openedFiles.Clear();
            lock (webPages) webPages.Clear();
            lock (analytics) analytics.Clear();
            lock (crashReports) crashReports.Clear();
            NetworkWatch.Start();
            AppFilesFolder();
            Loop = new UiLoop();
            var launch = intent == null ? new Intent(Intent.ActionMain) : new Intent(intent);
            launch.Component = activity;
            var applicationType = app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            Loop.Post(() =>
            {
                // As on Android, the app's Application comes first; if its OnCreate crashes, the
                // app does not come up.
                var created = applicationType == null;
                if (!created)
                {
                    UiLoop.Guard(() =>
                    {
                        Application = CreateApplication(applicationType);
                        Application.OnCreate();
                        created = true;
                    });
                }
                if (created) Activities.Launch(launch, null, -1);
            });
        }

        static Application CreateApplication(Type type)
        {
            const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            var bound = type.GetConstructor(Any, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            return bound != null
                ? (Application)bound.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(type, true);
        }

        // Ends the app: every activity is destroyed and the UI thread stops.
        public static void Stop()
        {
            var loop = Loop;
            if (loop == null) return;
            loop.Send(() =>
            {
                Activities.Clear();
                Windows.Clear();
            });
            loop.Stop();
            Loop = null;
        }

        // Waits until the device is idle: nothing queued or running on the UI thread, none of the
        // app's work running on other threads, no HTTP request in flight, no delayed work due soon
        // (an async method waiting for the user's answer does not count). False on timeout.
        public static bool WaitIdle(TimeSpan? timeout = null) => Loop.WaitIdle(timeout ?? TimeSpan.FromSeconds(30));

        public static Screen GetScreen(bool includeHidden = false) => Loop.Send(() => Describer.Screen(includeHidden));

        // The state of one view of the top window.
        public static ViewInfo GetView(string selector) => Loop.Send(() => Describer.Describe(Describer.Find(selector)));

        // The activity on top, or null.
        public static Activity Activity => Loop.Send(() => Activities.Top);

        // The class name of the activity on top, or null.
        public static string CurrentActivity => Loop.Send(() => Activities.Top?.GetType().Name);

        // Types into an editable view of the top window, one character at a time, after clearing it
        // (unless clear is false): the view takes the focus and every change raises its events.
        public static void Type(string selector, string text, bool clear = true) => Loop.Send(() =>
        {
            var view = Describer.Find(selector);
            if (!(view is EditText edit)) throw new DeviceException($"View {selector} ({view.GetType().Name}) is not editable.");
            if (!edit.Enabled) throw new DeviceException($"View {selector} is disabled.");
            UiLoop.Guard(() =>
            {
                if (!edit.IsFocused) edit.Root.SetFocus(edit);
                if (clear) edit.ClearByUser();
                else edit.SetSelectionInternal(edit.Length(), edit.Length());
                edit.Type(text ?? string.Empty);
            });
        });

        // Taps a view of the top window; the tap goes to the view or its nearest clickable parent.
        public static void Click(string selector) => Loop.Send(() =>
        {
            var view = Describer.Find(selector);
            var target = view;
            while (target != null && !target.TakesTaps) target = target.Parent as View;
            if (target == null || target is DecorView) throw new DeviceException($"View {selector} does not take clicks.");
            if (!target.Enabled) throw new DeviceException($"View {selector} is disabled.");
            UiLoop.Guard(target.Tap);
        });

        // Picks item number position (from 0) of a spinner, list or recycler view of the top window.
        public static void Pick(string selector, int position) => Loop.Send(() =>
        {
            var pickable = Pickable(selector);
            var count = pickable.PickableItems().Count();
            if (position < 0 || position >= count) throw new DeviceException($"View {selector} has {count} items; there is no item {position}.");
            UiLoop.Guard(pickable.PickAction(position));
        });

        // Picks the item showing the given text.
        public static void Pick(string selector, string itemText) => Loop.Send(() =>
        {
            var pickable = Pickable(selector);
            var items = pickable.PickableItems().ToList();
            var position = items.IndexOf(itemText);
            if (position < 0) position = items.FindIndex(i => i != null && i.Contains(itemText));
            if (position < 0) throw new DeviceException($"View {selector} has no item \"{itemText}\" (items: {string.Join(" | ", items)}).");
            UiLoop.Guard(pickable.PickAction(position));
        });

        // The keyboard's action key (Done, Next, ...) on an editable view of the top window.
        public static void EditorAction(string selector) => Loop.Send(() =>
        {
            if (!(Describer.Find(selector) is TextView text)) throw new DeviceException($"View {selector} is not a text view.");
            UiLoop.Guard(() => text.PerformEditorAction(text.ImeOptions == ImeAction.Unspecified ? ImeAction.Done : text.ImeOptions));
        });

        // The back key: leaves another app waiting for a photo (its caller gets Canceled), else
        // cancels the top dialog if it can be cancelled, else goes to the activity.
        public static void Back() => Loop.Send(() =>
        {
            PhotoRequest waiting;
            lock (photoRequests) waiting = photoRequests.FirstOrDefault(r => r.Cancel != null);
            if (waiting != null)
            {
                lock (photoRequests) photoRequests.Remove(waiting);
                UiLoop.Guard(waiting.Cancel);
                return;
            }
            var top = Activities.Top;
            if (top == null) throw new DeviceException("The app has no activity on screen.");
            var dialog = Windows.Over(top).LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable) UiLoop.Guard(dialog.Cancel);
                return;
            }
            UiLoop.Guard(top.PerformBack);
        });

        // Moves the device to a position: the app's location listeners hear it, and it is the last
        // known location from then on.
        public static void SetLocation(double latitude, double longitude) => Loop.Send(() =>
        {
            LastLocation = new Location(LocationManager.GpsProvider) { Latitude = latitude, Longitude = longitude, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            UiLoop.Guard(LocationManager.LocationChanged);
        });

        // Taps the map shown on the top window at a point: on a marker (within about 50 m), the
        // marker is clicked; elsewhere the map is dragged there and its camera comes to rest.
        public static void TapMap(double latitude, double longitude) => Loop.Send(() =>
        {
            var view = Describer.ShownViews().OfType<MapView>().FirstOrDefault();
            if (view == null) throw new DeviceException("No map on the top window.");
            if (!view.MapReady) throw new DeviceException("The map is not ready (the app has not asked for it).");
            UiLoop.Guard(() => view.Map.Tap(new LatLng(latitude, longitude)));
        });

        // Hands in a photo (a PNG or JPEG file): it answers the camera or the gallery the app is
        // waiting on, or the next one the app opens.
        public static void HandInPhoto(string path) => Loop.Send(() =>
        {
            var full = System.IO.Path.GetFullPath(path);
            if (!System.IO.File.Exists(full)) throw new DeviceException("No file " + full + ".");
            if (BitmapFactory.DecodeFile(full) == null) throw new DeviceException(full + " is not a PNG or JPEG image.");
            PhotoRequest waiting;
            lock (photoRequests)
            {
                waiting = photoRequests.FirstOrDefault();
                if (waiting != null) photoRequests.Remove(waiting);
                else pendingPhoto = full;
            }
            if (waiting != null) UiLoop.Guard(() => waiting.Answer(full));
        });

        // Answers the fingerprint prompt on screen: the finger is recognised or not.
        public static void AnswerFingerprint(bool recognised) => Loop.Send(() =>
        {
            var prompt = FingerprintPrompt.Showing;
            if (prompt == null) throw new DeviceException("No fingerprint prompt is showing.");
            UiLoop.Guard(() => prompt.Answer(recognised));
        });

        // Loads a page in a web view of the top window, as the user's steps in the page would (a
        // link, a sign-in redirect): the app's WebViewClient hears it start and finish.
        public static void Navigate(string selector, string url) => Loop.Send(() =>
        {
            if (!(Describer.Find(selector) is Android.Webkit.WebView web)) throw new DeviceException($"View {selector} is not a web view.");
            UiLoop.Guard(() => web.Navigate(url));
        });

        // Starts an activity of the running app by its class name, on top of the others, as a
        // phone's launcher or adb does.
        public static void StartActivity(string className) => Loop.Send(() =>
        {
            var type = AppAssembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (t.Name == className || t.FullName == className));
            if (type == null) throw new DeviceException($"The app has no activity {className}.");
            Activities.Start(new Intent(Intent.ActionMain) { Component = type }, null, -1);
        });

        // Hands a link to the app as a phone does: a VIEW intent with the URL, to the activity whose
        // intent filter names the link's scheme and host.
        public static void OpenLink(string url) => Loop.Send(() =>
        {
            var uri = new System.Uri(url);
            var type = AppAssembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
                f.Actions.Contains(Intent.ActionView) && f.DataScheme == uri.Scheme
                && (f.DataHost == uri.Host || (f.DataHosts ?? new string[0]).Contains(uri.Host) || (f.DataHost == null && f.DataHosts == null))));
            if (type == null) throw new DeviceException($"No activity of the app takes the link {url}.");
            Activities.Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)) { Component = type }, null, -1);
        });

        // Runs code on the device's UI thread (to read or set the app's state) and returns its result.
        public static T OnUiThread<T>(Func<T> func) => Loop.Send(func);

        public static void OnUiThread(Action action) => Loop.Send(action);

        static IPickable Pickable(string selector)
        {
            var view = Describer.Find(selector);
            if (!(view is IPickable pickable)) throw new DeviceException($"View {selector} ({view.GetType().Name}) has no items to pick.");
            if (!view.Enabled) throw new DeviceException($"View {selector} is disabled.");
            return pickable;
        }

        internal static void External(Intent intent, Activity from, int requestCode)
        {
            var text = intent.ToString();
            lock (externalIntents) externalIntents.Add(text);
            Notify(DeviceEventKind.Intent, text);
            if (!OpenPdf(intent) && !OpenLocalPdf(intent) && intent.Action == Intent.ActionView && intent.Data != null && Redirect(intent.Data.ToString()) is string link)
            {
                // The browser shows a page of this machine that sends a link back (a sign-in's code).
                Notify(DeviceEventKind.Intent, "browser: the page sends back " + link);
            }
            if (requestCode < 0 || from == null) return;
            var answer = ExternalActivity?.Invoke(intent);
            if (answer == null && IsPhotoIntent(intent))
            {
                // The camera or the gallery: it answers with the photo the host hands in, or
                // Canceled on back.
                var camera = intent.Action == MediaStore.ActionImageCapture;
                AddPhotoRequest(from, camera ? "the camera app takes a photo" : "the gallery picks a photo",
                    path => Reply(from, requestCode, Result.Ok, camera ? PhotoData(path) : new Intent().SetData(Android.Net.Uri.Parse(new System.Uri(path).AbsoluteUri))),
                    () => Reply(from, requestCode, Result.Canceled, null));
                return;
            }
            Reply(from, requestCode, answer?.ResultCode ?? Result.Canceled, answer?.Data);
        }

        // The device's own folder for files, in this process's temp space.
        static string FilesFolder => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "device-files-" + Environment.ProcessId);

        // The phone's PDF viewer: a link to a .pdf given to ACTION_VIEW is downloaded and kept in a
        // folder of the device, as a viewer would before showing it. False for another intent.
        static bool OpenPdf(Intent intent)
        {
            var uri = intent.Data;
            if (intent.Action != Intent.ActionView || uri == null || (uri.Scheme != "http" && uri.Scheme != "https")
                || uri.Path == null || !uri.Path.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) return false;
            string text;
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var bytes = client.GetByteArrayAsync(uri.ToString()).GetAwaiter().GetResult();
                    System.IO.Directory.CreateDirectory(FilesFolder);
                    var path = System.IO.Path.Combine(FilesFolder, System.IO.Path.GetFileName(uri.Path));
                    System.IO.File.WriteAllBytes(path, bytes);
                    lock (openedFiles) openedFiles.Add(path);
                    text = "the PDF viewer opened " + path + " (" + bytes.Length + " bytes)";
                }
            }
            catch (Exception e) when (e is System.Net.Http.HttpRequestException || e is System.IO.IOException)
            {
                text = "the PDF viewer could not open " + uri + ": " + e.Message;
            }
            Notify(DeviceEventKind.File, text);
            return true;
        }

        // Where a page of this machine (http on a loopback address) redirects to, as a browser or a
        // web view would follow it; null for another page or no redirect.
        internal static string Redirect(string url)
        {
            if (!System.Uri.TryCreate(url, UriKind.Absolute, out var uri) || uri.Scheme != "http" || !uri.IsLoopback) return null;
            try
            {
                using (var client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }))
                {
                    var response = client.GetAsync(uri).GetAwaiter().GetResult();
                    return (int)response.StatusCode / 100 == 3 ? response.Headers.Location?.ToString() : null;
                }
            }
            catch (System.Net.Http.HttpRequestException)
            {
                return null;
            }
        }

        // The PDF viewer given a file of the app (file://...pdf) opens it where it is. False for
        // another intent.
        static bool OpenLocalPdf(Intent intent)
        {
            var uri = intent.Data;
            if (intent.Action != Intent.ActionView || uri == null || uri.Scheme != "file"
                || uri.Path == null || !uri.Path.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) return false;
            var text = System.IO.File.Exists(uri.Path)
                ? "the PDF viewer opened " + uri.Path + " (" + new System.IO.FileInfo(uri.Path).Length + " bytes)"
                : "the PDF viewer could not open " + uri + ": no such file";
            if (System.IO.File.Exists(uri.Path)) lock (openedFiles) openedFiles.Add(uri.Path);
            Notify(DeviceEventKind.File, text);
            return true;
        }

        // The app's own files folder (Environment.SpecialFolder.Personal, as on Android), a folder
        // of the device; .NET reads it from XDG_DOCUMENTS_DIR and answers "" while it doesn't exist.
        static void AppFilesFolder()
        {
            var folder = System.IO.Path.Combine(FilesFolder, "app");
            System.IO.Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", folder);
        }

        static void Reply(Activity to, int requestCode, Result resultCode, Intent data) => Loop.Post(() =>
        {
            if (to.State == ActivityState.Destroyed) return;
            to.DispatchActivityResult(requestCode, resultCode, data);
        });

        static bool IsPhotoIntent(Intent intent)
        {
            if (intent.Action == Intent.ActionChooser) intent = intent.Extras?.Get(Intent.ExtraIntent) as Intent ?? intent;
            return intent.Action == MediaStore.ActionImageCapture
                || (intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick) && (intent.Type == null || intent.Type.StartsWith("image/", StringComparison.Ordinal) || intent.Type == "*/*");
        }

        // The camera app's answer: the picture in the "data" extra.
        static Intent PhotoData(string path)
        {
            var data = new Intent();
            var extras = new Android.OS.Bundle();
            extras.Put("data", BitmapFactory.DecodeFile(path));
            data.PutExtras(extras);
            return data;
        }

        // The app asks for a photo (the camera, the gallery): a photo handed in already answers it
        // after the current UI work, else it waits for one.
        internal static void RequestPhoto(object owner, string what, Action<byte[]> answer) =>
            AddPhotoRequest(owner, what, path => answer(System.IO.File.ReadAllBytes(path)), null);

        static void AddPhotoRequest(object owner, string what, Action<string> answer, Action cancel)
        {
            string ready;
            lock (photoRequests)
            {
                ready = pendingPhoto;
                pendingPhoto = null;
                if (ready == null) photoRequests.Add(new PhotoRequest(owner, answer, cancel));
            }
            if (ready != null) Loop.Post(() => answer(ready));
            else Notify(DeviceEventKind.Request, what + ": waiting for a photo (hand one in" + (cancel != null ? ", or go back)" : ")"));
        }

        internal static void CancelPhotoRequests(object owner)
        {
            lock (photoRequests) photoRequests.RemoveAll(r => r.Owner == owner);
        }

        internal static void RecordAnalytics(string text)
        {
            lock (analytics) analytics.Add(text);
        }

        internal static void RecordCrashReport(string text)
        {
            lock (crashReports) crashReports.Add(text);
        }

        internal static void ReportCrash(Exception exception)
        {
            lock (crashes) crashes.Add(exception);
            Notify(DeviceEventKind.Crash, exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        internal static void WriteLog(string line) => Notify(DeviceEventKind.Log, line);

        internal static void Notify(DeviceEventKind kind, string text)
        {
            try
            {
                Changed?.Invoke(new DeviceEvent(kind, text));
            }
            catch (Exception)
            {
                // A host's listener must not take the device down.
            }
        }
    }

    internal sealed class PhotoRequest
    {
        public PhotoRequest(object owner, Action<string> answer, Action cancel)
        {
            Owner = owner;
            Answer = answer;
            Cancel = cancel;
        }

        public object Owner { get; }

        // Takes the path of the photo.
        public Action<string> Answer { get; }

        // Null when back does not end the request (the camera hardware).
        public Action Cancel { get; }
    }

    public sealed class ExternalAnswer
    {
        public ExternalAnswer(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            Data = data;
        }

        public Result ResultCode { get; }

        public Intent Data { get; }
    }
}
