// Stand-in for the Android platform: the device side of the host (activity stack, the one UI thread,
// resources, and the devices fed by the host). Not part of the real Mono.Android API.
// CONTRACT (owned by the platform stand-in; the views stand-in calls only these members):
//   AndroidHost.Post(Action) / Post(Action, long delayMillis)  queue onto the UI thread
//   AndroidHost.IsUiThread                                      true on the UI thread
//   AndroidHost.WaitIdle()                                      block until the UI queue is empty
//   AndroidHost.ResourceName(string kind, int id)               "layout"/"id"/"drawable"/"mipmap"/"string" -> name or null
//   AndroidHost.ResourceId(string kind, string name)            name -> id or 0
//   AndroidHost.ResourcesDir / AssetsDir                        folders holding layout/, drawable/, mipmap/ and the assets
//   AndroidHost.Record(string what)                             what the devices record (URLs, speech, media, notifications)
// HOST API (for the example program and the tests):
//   Start(Assembly app)                 ends what a previous start left (activities, queue, devices, records), sets
//                                       AppAssembly and launches the [Activity(MainLauncher = true)] class
//   Launch(Intent intent)               starts an activity from outside (as a launcher or a link would)
//   AppAssembly                         the app (Resource class, [Activity], [ExportRenderer] are looked up in it)
//   TopActivity / Activities            the activity stack (last = top); OpenDialogs: the dialogs shown, last = top
//   Activity.HostContentView, Dialog.HostContentView   the view trees the host walks to show and press views
//   Records / Recorded                  everything recorded ("open URL u", "speak zh_CN: t", "play src", "notification t: x",
//                                       "camera opened", "gallery opened", "speech opened", "speech listening",
//                                       "app ended", "exception ..." for an exception thrown on the UI thread)
//   Back()                              the back key (top dialog, else open camera/gallery/speech activity, else OnBackPressed)
//   Ended                               true after Process.KillProcess
//   Photo(string file)                  the camera or gallery activity waiting for a picture answers with this file
//   Say(string text)                    the listening SpeechRecognizer (or a waiting recognize-speech activity) hears text
//   MediaEnd()                          every playing MediaPlayer completes; MediaEnded is raised (VideoView listens)
//   MediaDurationMs                     the length every media source has (default 60000)
//   SetLocation(double lat, double lon) the position the location service gives (updates the listeners)
//   Location                            the last position set (null before)
//   ScreenWidth / ScreenHeight / Density   the display (default 1080 x 1920, density 3)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;

namespace Android.App
{
    public static partial class AndroidHost
    {
        // ---------------- UI thread ----------------
        class Item { public long Due; public long Seq; public Action Run; }

        static readonly object gate = new object();
        static readonly List<Item> queue = new List<Item>();
        static long seq;
        static bool running;
        static Thread uiThread;
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static bool IsUiThread => Thread.CurrentThread == uiThread;

        public static void Post(Action action) => Post(action, 0);

        public static void Post(Action action, long delayMillis)
        {
            if (action == null) return;
            lock (gate)
            {
                EnsureThread();
                queue.Add(new Item { Due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis), Seq = seq++, Run = action });
                Monitor.PulseAll(gate);
            }
        }

        static void EnsureThread()
        {
            if (uiThread != null) return;
            uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
            uiThread.Start();
        }

        // 端末の main looper と同じく、UI スレッドの SynchronizationContext は UI キューに積む（WebClient の *Async の通知が順に UI スレッドで届く）
        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => AndroidHost.Post(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            while (true)
            {
                Item next;
                lock (gate)
                {
                    while (true)
                    {
                        long now = clock.ElapsedMilliseconds;
                        next = null;
                        foreach (var i in queue)
                            if (next == null || i.Due < next.Due || (i.Due == next.Due && i.Seq < next.Seq)) next = i;
                        if (next != null && next.Due <= now) break;
                        Monitor.PulseAll(gate);
                        Monitor.Wait(gate, next == null ? 1000 : (int)Math.Min(1000, next.Due - now));
                    }
                    queue.Remove(next);
                    running = true;
                }
                try { next.Run(); }
                catch (Exception e)
                {
                    Console.Error.WriteLine("UI thread: " + e);
                    Record("exception " + e.GetType().Name + ": " + e.Message);
                }
                finally { lock (gate) { running = false; Monitor.PulseAll(gate); } }
            }
        }

        /// <summary>Blocks until the UI queue is empty, nothing runs, and no delayed item is due within 50 ms.</summary>
        public static void WaitIdle()
        {
            if (IsUiThread) return;
            lock (gate)
            {
                while (true)
                {
                    long limit = clock.ElapsedMilliseconds + 50;
                    if (!running && !queue.Any(i => i.Due <= limit)) return;
                    Monitor.Wait(gate, 20);
                }
            }
        }

        internal static void RunOnUi(Action action)
        {
            if (IsUiThread) action(); else Post(action);
        }

        // ---------------- app, resources ----------------
        static Assembly appAssembly;
        static Type resourceType;
        static readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<string, Dictionary<int, string>> byId = new Dictionary<string, Dictionary<int, string>>();

        public static Assembly AppAssembly
        {
            get => appAssembly;
            set { appAssembly = value; resourceType = null; byName.Clear(); byId.Clear(); manifest = null; }
        }

        static string AppDir => AppDomain.CurrentDomain.BaseDirectory;

        static string resourcesDir, assetsDir;
        public static string ResourcesDir { get => resourcesDir ?? Path.Combine(AppDir, "Resources"); set => resourcesDir = value; }
        public static string AssetsDir { get => assetsDir ?? Path.Combine(AppDir, "Assets"); set => assetsDir = value; }

        static Type ResourceType
        {
            get
            {
                if (resourceType == null && appAssembly != null)
                {
                    var attr = appAssembly.GetCustomAttributes(typeof(Android.Runtime.ResourceDesignerAttribute), false)
                        .Cast<Android.Runtime.ResourceDesignerAttribute>().FirstOrDefault();
                    resourceType = attr != null ? appAssembly.GetType(attr.FullName) : null;
                    if (resourceType == null)
                        resourceType = appAssembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
                }
                return resourceType;
            }
        }

        static void LoadKind(string kind)
        {
            if (byName.ContainsKey(kind)) return;
            var names = new Dictionary<string, int>();
            var ids = new Dictionary<int, string>();
            var nested = ResourceType?.GetNestedTypes().FirstOrDefault(t => string.Equals(t.Name, kind, StringComparison.OrdinalIgnoreCase));
            if (nested != null)
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (f.FieldType != typeof(int)) continue;
                    int v = (int)f.GetValue(null);
                    names[f.Name] = v;
                    if (!ids.ContainsKey(v)) ids[v] = f.Name;
                }
            byName[kind] = names;
            byId[kind] = ids;
        }

        /// <summary>"layout"/"id"/"drawable"/"mipmap"/"string" and an id -> the resource name, or null.</summary>
        public static string ResourceName(string kind, int id)
        {
            lock (byName) { LoadKind(kind); return byId[kind].TryGetValue(id, out var n) ? n : null; }
        }

        /// <summary>kind and name -> the resource id, or 0.</summary>
        public static int ResourceId(string kind, string name)
        {
            lock (byName) { LoadKind(kind); return name != null && byName[kind].TryGetValue(name, out var v) ? v : 0; }
        }

        // Properties/AndroidManifest.xml (package, versionName)
        static System.Xml.XmlElement manifest;
        internal static string ManifestValue(string attr)
        {
            if (manifest == null)
            {
                var doc = new System.Xml.XmlDocument();
                string path = Path.Combine(AppDir, "Properties", "AndroidManifest.xml");
                if (File.Exists(path)) doc.Load(path); else doc.LoadXml("<manifest/>");
                manifest = doc.DocumentElement;
            }
            var a = manifest.Attributes[attr] ?? manifest.Attributes["android:" + attr];
            return a?.Value;
        }
        internal static string PackageName => ManifestValue("package") ?? appAssembly?.GetName().Name ?? "app";

        // ---------------- records ----------------
        public static event Action<string> Recorded;
        static readonly List<string> records = new List<string>();
        public static IList<string> Records { get { lock (records) return records.ToList(); } }

        public static void Record(string what)
        {
            lock (records) records.Add(what);
            Recorded?.Invoke(what);
        }

        // ---------------- activity stack ----------------
        internal static readonly List<Activity> stack = new List<Activity>();
        internal static readonly List<Dialog> dialogs = new List<Dialog>();

        public static IList<Activity> Activities { get { lock (stack) return stack.ToList(); } }
        public static Activity TopActivity { get { lock (stack) return stack.LastOrDefault(); } }
        public static IList<Dialog> OpenDialogs { get { lock (dialogs) return dialogs.ToList(); } }
        public static bool Ended { get; internal set; }

        /// <summary>Starts the app: the class with [Activity(MainLauncher = true)].</summary>
        public static void Start(Assembly app)
        {
            // 端末の Mono（MOBILE プロファイル）と同じ接続数：UI スレッドで始めた WebClient の *Async は続きを UI スレッドで待つので、
            // デスクトップの既定 2 では UI スレッドの同期通信が接続待ちのまま止まる
            System.Net.ServicePointManager.DefaultConnectionLimit = 10;
            lock (gate) queue.Clear();
            RunOnUi(() =>
            {
                Activity.EndAll();
                lock (listening) listening.Clear();
                lock (players) players.Clear();
                lock (locationListeners) locationListeners.Clear();
            });
            WaitIdle();
            lock (records) records.Clear();
            Location = null;
            AppAssembly = app;
            Ended = false;
            var launcher = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
            if (launcher == null) throw new ActivityNotFoundException("no MainLauncher activity in " + app.GetName().Name);
            Launch(new Intent(Application.Context, launcher));
        }

        /// <summary>Starts the activity named by the intent from outside the app.</summary>
        public static void Launch(Intent intent) => Activity.Start(null, intent, -1);

        // ---------------- display ----------------
        public static int ScreenWidth = 1080, ScreenHeight = 1920;
        public static float Density = 3f;

        // ---------------- back, end ----------------
        /// <summary>The back key: cancels the top dialog, else the open camera/gallery/speech activity, else OnBackPressed.</summary>
        public static void Back()
        {
            Post(() =>
            {
                var d = OpenDialogs.LastOrDefault();
                if (d != null) { d.Cancel(); return; }
                Pending p;
                lock (pending) { p = pending.LastOrDefault(x => x.Caller == TopActivity); if (p != null) pending.Remove(p); }
                if (p != null) { p.Caller.DeliverResult(p.RequestCode, Result.Canceled, null); return; }
                TopActivity?.OnBackPressed();
            });
        }

        internal static void Kill()
        {
            RunOnUi(() =>
            {
                if (Ended) return;
                Activity.EndAll();
                Ended = true;
                Record("app ended");
            });
        }

        // ---------------- devices ----------------
        // 結果待ちの外部アクティビティ (カメラ、ギャラリー、音声認識)
        internal class Pending { public Activity Caller; public int RequestCode; public string Kind; }
        internal static readonly List<Pending> pending = new List<Pending>();

        // 暗黙的インテントを受ける端末のアプリ: "camera", "gallery", "speech", なければ null
        internal static string DeviceFor(Intent i)
        {
            if (i.Action == Android.Provider.MediaStore.ActionImageCapture) return "camera";
            if (i.Action == Intent.ActionPick
                || (i.Action == Intent.ActionGetContent && i.Type != null && (i.Type.StartsWith("image/") || i.Type.StartsWith("video/")))) return "gallery";
            if (i.Action == Android.Speech.RecognizerIntent.ActionRecognizeSpeech) return "speech";
            return null;
        }

        /// <summary>The camera or gallery activity that waits for a picture answers with this file.</summary>
        public static void Photo(string file)
        {
            Post(() =>
            {
                Pending p;
                lock (pending) { p = pending.LastOrDefault(x => x.Kind != "speech"); if (p != null) pending.Remove(p); }
                if (p == null) { Record("no camera or gallery is open"); return; }
                var data = new Intent();
                string full = Path.GetFullPath(file);
                if (p.Kind == "camera")
                    data.PutObject("data", Android.Graphics.BitmapFactory.DecodeFile(full));   // 縮小画像 (EXTRA_OUTPUT なし)
                else
                    data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(full)));
                p.Caller.DeliverResult(p.RequestCode, Result.Ok, data);
            });
        }

        internal static readonly List<Android.Speech.SpeechRecognizer> listening = new List<Android.Speech.SpeechRecognizer>();

        /// <summary>The listening speech recognizer (or a waiting recognize-speech activity) hears the text.</summary>
        public static void Say(string text)
        {
            Post(() =>
            {
                Android.Speech.SpeechRecognizer sr;
                lock (listening) { sr = listening.LastOrDefault(); if (sr != null) listening.Remove(sr); }
                if (sr != null) { sr.Hear(text); return; }
                Pending p;
                lock (pending) { p = pending.LastOrDefault(x => x.Kind == "speech"); if (p != null) pending.Remove(p); }
                if (p == null) { Record("no speech recognizer is listening"); return; }
                var data = new Intent();
                data.PutStringArrayListExtra(Android.Speech.RecognizerIntent.ExtraResults, new List<string> { text });
                p.Caller.DeliverResult(p.RequestCode, Result.Ok, data);
            });
        }

        public static int MediaDurationMs = 60000;

        /// <summary>Raised on the UI thread when the host ends the playing media.</summary>
        public static event Action MediaEnded;

        internal static readonly List<Android.Media.MediaPlayer> players = new List<Android.Media.MediaPlayer>();

        /// <summary>Every playing media ends.</summary>
        public static void MediaEnd()
        {
            Post(() =>
            {
                List<Android.Media.MediaPlayer> playing;
                lock (players) playing = players.Where(p => p.IsPlaying).ToList();
                foreach (var p in playing) p.Complete();
                MediaEnded?.Invoke();
            });
        }

        public static Android.Locations.Location Location { get; private set; }
        internal static readonly List<Android.Locations.ILocationListener> locationListeners = new List<Android.Locations.ILocationListener>();

        /// <summary>The location service gives this position (listeners are called on the UI thread).</summary>
        public static void SetLocation(double latitude, double longitude)
        {
            var loc = new Android.Locations.Location(Android.Locations.LocationManager.GpsProvider)
            { Latitude = latitude, Longitude = longitude, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            Location = loc;
            Post(() =>
            {
                List<Android.Locations.ILocationListener> ls;
                lock (locationListeners) ls = locationListeners.Distinct().ToList();
                foreach (var l in ls) l.OnLocationChanged(loc);
            });
        }
    }
}
