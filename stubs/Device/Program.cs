// Stand-in for the phone's host side (not part of the app): starts the backend replacement in this
// process (unless BACKEND_URL names another backend), points the app at it, starts the stand-in
// device with the app's launcher activity and takes typed commands from standard input ("help" lists
// them). It prints each new screen, dialog and toast, the intents for other apps and the crashes.
// The end of standard input is "quit"; the backend stops when the device does.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Host;
using Data.services.Properties;
using QuavaTia.Droid.Modules.Main;

namespace DeviceConsole
{
    public static class Program
    {
        const string Help =
@"Commands (VIEW is an id name as the screen shows it, without '#', id[2] for the third such view,
or a shown text in quotes, e.g. 'Ingresar'):
  screen [all]            the top activity and its dialogs (all: hidden views too)
  type VIEW TEXT          clears an editable view and types TEXT into it
  key VIEW                the keyboard's action key (Done, Next) on an editable view
  click VIEW              taps a view
  pick VIEW N|TEXT        picks item N (from 0), or the item showing TEXT, of a spinner or list
  back                    the back key
  photo FILE              hands in a PNG or JPEG file to the camera or gallery the app opens
  fingerprint ok|fail     answers the fingerprint prompt: recognised or not
  map LAT LNG             taps the map on screen at that point (a marker there is clicked)
  location LAT LNG|on|off moves the device there, or turns its location on or off
  load VIEW URL           loads a page in a web view, as a link or a sign-in redirect would
  network on|off          turns the device's network on or off
  wait [SECONDS]          waits SECONDS (default none), then until the device is idle
  start ACTIVITY          starts an activity of the app by its class name, as a launcher or adb does
  open URL                hands a link to the app (a VIEW intent to the activity that takes it)
  restart                 stops the app and starts it again; what it stored stays
  quit                    stops the device and the backend (as does the end of the input)";

        static readonly ConcurrentQueue<DeviceEvent> events = new ConcurrentQueue<DeviceEvent>();
        static readonly AutoResetEvent changed = new AutoResetEvent(false);
        static readonly object printer = new object();
        static string shownScreen;

        public static void Main(string[] args)
        {
            var root = RepoRoot();
            var resources = new[]
            {
                Path.Combine(root, "QuavaTiaDroid", "Resources"),
                Path.Combine(root, "CommonAndroid", "Resources"),
            };

            Backend.Server backend = null;
            if (Environment.GetEnvironmentVariable("BACKEND_URL") == null)
            {
                backend = Backend.Server.Start(0);
                ServicesConstants.BackendUrl = backend.Url;
            }

            try
            {
                Console.WriteLine("Backend: " + ServicesConstants.BackendUrl + ". Type help for the commands.");
                Device.Changed += OnChanged;
                Device.Start(typeof(MainActivity).Assembly, resources);
                new Thread(Watch) { IsBackground = true, Name = "device-console" }.Start();

                while (true)
                {
                    Settle();
                    if (!Console.IsInputRedirected) Console.Write("> ");
                    var line = Console.ReadLine();
                    if (line == null) break;
                    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                    lock (printer)
                    {
                        if (!Run(line.Trim())) break;
                    }
                }

                lock (printer)
                {
                    Device.Stop();
                }
            }
            finally
            {
                backend?.Dispose();
            }
        }

        // Runs one command; false for quit.
        static bool Run(string line)
        {
            var command = Word(ref line);
            try
            {
                switch (command)
                {
                    case "":
                        break;
                    case "help":
                        Console.WriteLine(Help);
                        break;
                    case "screen":
                        PrintScreen(Device.GetScreen(line == "all"));
                        break;
                    case "type":
                        var typed = Word(ref line);
                        Device.Type(typed, Unquote(line));
                        break;
                    case "key":
                        Device.EditorAction(line);
                        break;
                    case "click":
                        Device.Click(line);
                        break;
                    case "pick":
                        var list = Word(ref line);
                        if (int.TryParse(line, out var position)) Device.Pick(list, position);
                        else Device.Pick(list, Unquote(line));
                        break;
                    case "back":
                        Device.Back();
                        break;
                    case "photo":
                        Device.HandInPhoto(Unquote(line));
                        break;
                    case "fingerprint":
                        Device.AnswerFingerprint(OnOff(line, "ok", "fail"));
                        break;
                    case "map":
                        var tapped = Word(ref line);
                        Device.TapMap(Number(tapped), Number(line));
                        break;
                    case "location":
                        if (line == "on" || line == "off")
                        {
                            Device.LocationEnabled = line == "on";
                        }
                        else
                        {
                            var latitude = Word(ref line);
                            Device.SetLocation(Number(latitude), Number(line));
                        }
                        break;
                    case "load":
                        var web = Word(ref line);
                        Device.Navigate(web, line);
                        break;
                    case "network":
                        Device.Network = OnOff(line, "on", "off");
                        break;
                    case "wait":
                        if (line.Length > 0) Thread.Sleep(TimeSpan.FromSeconds(Number(line)));
                        break;
                    case "start":
                        Device.StartActivity(line);
                        break;
                    case "open":
                        Device.OpenLink(line);
                        break;
                    case "restart":
                        shownScreen = null;
                        Device.Restart();
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("Unknown command " + command + ". Type help for the commands.");
                        break;
                }
            }
            catch (Exception e) when (e is DeviceException || e is FormatException)
            {
                Console.WriteLine("error: " + e.Message);
            }

            return true;
        }

        // The device reports on its UI thread; the printing happens here, off it.
        static void OnChanged(DeviceEvent e)
        {
            if (e.Kind == DeviceEventKind.Log) return;
            events.Enqueue(e);
            changed.Set();
        }

        static void Watch()
        {
            while (true)
            {
                changed.WaitOne();
                Settle();
            }
        }

        // Waits until the device is idle, then prints what happened since the last look: toasts,
        // intents and crashes as they came, and the screen if its windows or views changed.
        static void Settle()
        {
            lock (printer)
            {
                if (Device.Running && !Device.WaitIdle()) Console.WriteLine("(the device is still busy)");
                while (events.TryDequeue(out var e))
                {
                    if (e.Kind == DeviceEventKind.Toast) Console.WriteLine("toast \"" + e.Text + "\"");
                    else if (e.Kind == DeviceEventKind.Intent || e.Kind == DeviceEventKind.File || e.Kind == DeviceEventKind.Crash) Console.WriteLine(e);
                }

                if (!Device.Running) return;
                var screen = Device.GetScreen();
                if (Outline(screen) != shownScreen) PrintScreen(screen);
            }
        }

        static void PrintScreen(Screen screen)
        {
            shownScreen = Outline(screen);
            Console.Write(screen.Activity?.ToString() ?? "(no activity)" + Environment.NewLine);
            foreach (var dialog in screen.Dialogs) Console.Write(dialog);
        }

        // What the screen shows, but for the text typed into editable views and the focus: typing
        // does not make a new screen; another activity, fragment, dialog, page, list row, state or
        // message does.
        static string Outline(Screen screen)
        {
            var windows = new[] { screen.Activity }.Concat(screen.Dialogs).Where(w => w != null);
            return string.Join("\n", windows.SelectMany(w => new[] { w.Kind + " " + w.Type + " " + w.Title }.Concat(w.Views.Select(v => string.Join("|",
                v.Depth, v.IdName, v.Type, v.Editable ? null : v.Text, v.Hint, v.Error, v.Shown, v.Enabled, v.Checked, v.Image, v.Selected,
                v.Items == null ? null : string.Join("|", v.Items))))));
        }

        static string Word(ref string line)
        {
            string word;
            if (line.Length > 1 && (line[0] == '\'' || line[0] == '"') && line.IndexOf(line[0], 1) > 0)
            {
                word = line.Substring(0, line.IndexOf(line[0], 1) + 1);
            }
            else
            {
                var space = line.IndexOf(' ');
                word = space < 0 ? line : line.Substring(0, space);
            }

            line = line.Substring(word.Length).Trim();
            return word;
        }

        static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        static bool OnOff(string word, string yes, string no)
        {
            if (word != yes && word != no) throw new DeviceException("Say " + yes + " or " + no + ".");
            return word == yes;
        }

        static string Unquote(string text)
        {
            return text.Length > 1 && (text[0] == '\'' || text[0] == '"') && text[text.Length - 1] == text[0] ? text.Substring(1, text.Length - 2) : text;
        }

        // The folder with QuavaTia.slnx above the program's own.
        static string RepoRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "QuavaTia.slnx"))) folder = folder.Parent;
            return folder.FullName;
        }
    }
}
