/*
 * Console driver for the app under AndroidHost: Main prints every Recorded event, starts the app
 * from SplashActivity's assembly, then hands each input line to Host.Execute. Views walks the top
 * activity and the open dialogs depth-first and keeps only views that Describe returns text for,
 * so "tap 3" means the third line PrintScreen printed. Actions on views are posted to the UI
 * thread with AndroidHost.Post, and each command that acts ends with Settle so the next screen
 * read sees its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace LorlaLix.Example
{
    /// <summary>
    /// The start: the host's part. Starts the Android stand-in with the app's launcher activity,
    /// then reads typed commands from stdin, one a line, and prints what the stand-in records.
    /// </summary>
    public static class Host
    {
        public static void Start()
        {
            AndroidHost.Start(typeof(SplashActivity).Assembly);
            Settle();
        }

        /// <summary>Waits until the UI thread and the app's background work have gone quiet.</summary>
        public static void Settle(int quietMs = 600)
        {
            // The second WaitIdle catches anything posted to the UI thread during the sleep, which
            // the first wait could not see.
            AndroidHost.WaitIdle();
            Thread.Sleep(quietMs);
            AndroidHost.WaitIdle();
        }

        /// <summary>The visible views that show something or take input: the top activity's, then the open dialogs'.</summary>
        public static List<View> Views()
        {
            var list = new List<View>();
            var top = AndroidHost.TopActivity;
            if (top != null) Walk(top.HostContentView, list);
            foreach (var d in AndroidHost.OpenDialogs) Walk(d.HostContentView, list);
            return list;
        }

        static void Walk(View v, List<View> list)
        {
            // A non-visible view returns before its children, so a hidden or gone group drops its
            // whole subtree from the list.
            if (v == null || v.Visibility != ViewStates.Visible) return;
            if (Describe(v) != null) list.Add(v);
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) Walk(g.GetChildAt(i), list);
        }

        /// <summary>
        /// Looked up once by reflection; if View has no such non-public field this is null, and the
        /// ?. in Describe leaves Clickable as the only test.
        /// </summary>
        static readonly FieldInfo touchField = typeof(View).GetField("Touch", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>class, id, text or hint, image; null for a view with nothing to show or press.</summary>
        public static string Describe(View v)
        {
            var parts = new List<string> { v.GetType().Name };
            string id = v.Id > 0 ? AndroidHost.ResourceName("id", v.Id) : null;
            if (id != null) parts.Add("#" + id);
            bool shows = false;
            if (v is TextView t)
            {
                // Newlines are escaped so each view stays on one printed line; the hint, in
                // brackets, is used only when the text is empty.
                if (!string.IsNullOrEmpty(t.Text)) { parts.Add("\"" + t.Text.Replace("\n", "\\n") + "\""); shows = true; }
                else if (!string.IsNullOrEmpty(t.Hint)) { parts.Add("[" + t.Hint + "]"); shows = true; }
                // Editable fields and checkable buttons count as shown even when empty, since they
                // take input.
                if (v is EditText || v is CompoundButton) shows = true;
                if (v is CompoundButton c) parts.Add(c.Checked ? "on" : "off");
            }
            string img = null;
            // A resource id wins over a drawable set another way, which is labelled just
            // "picture"; the background is tried only when no image name was found.
            if (v is ImageView iv) img = iv.HostImageResource != 0 ? ImageName(iv.HostImageResource) : iv.Drawable != null ? "picture" : null;
            if (img == null && v.HostBackgroundResource != 0) img = ImageName(v.HostBackgroundResource);
            if (img != null) { parts.Add("img=" + img); shows = true; }
            if (v is WebView w) { parts.Add("url=" + w.Url); shows = true; }
            if (v is SeekBar s) { parts.Add("progress=" + s.Progress + "/" + s.Max); shows = true; }
            if (v.Clickable || touchField?.GetValue(v) != null) { parts.Add("(tap)"); shows = true; }
            if (!v.Enabled) parts.Add("(disabled)");
            return shows ? string.Join(" ", parts) : null;
        }

        static string ImageName(int id) => AndroidHost.ResourceName("drawable", id) ?? AndroidHost.ResourceName("mipmap", id) ?? id.ToString();

        public static void PrintScreen()
        {
            var top = AndroidHost.TopActivity;
            Console.WriteLine("== " + (top == null ? "(no activity)" : top.GetType().Name)
                + (AndroidHost.OpenDialogs.Count > 0 ? " + dialog" : ""));
            var views = Views();
            for (int i = 0; i < views.Count; i++) Console.WriteLine("{0,3} {1}", i + 1, Describe(views[i]));
        }

        /// <summary>Runs one typed command; false for quit.</summary>
        public static bool Execute(string line)
        {
            // At most three parts, so text after the index stays whole: "type 2 hello world" gives
            // a[2] = "hello world".
            string[] a = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return true;
            // 1-based index into a Views() list taken at the moment of the call; out of range
            // gives null, and a non-number makes int.Parse throw, which Main reports.
            Func<int, View> view = i => { var vs = Views(); return int.Parse(a[i]) >= 1 && int.Parse(a[i]) <= vs.Count ? vs[int.Parse(a[i]) - 1] : null; };
            switch (a[0])
            {
                case "quit": return false;
                case "screen": PrintScreen(); return true;
                // Fractional seconds are allowed: "wait 1.5" sleeps 1500 ms, then Settle runs as
                // for the other acting commands.
                case "wait": Thread.Sleep((int)(double.Parse(a[1]) * 1000)); break;
                case "back": AndroidHost.Back(); break;
                // Cut from the trimmed line rather than taken from a, so the text keeps its inner
                // spacing; 4 and 6 are the lengths of "say " and "photo ".
                case "say": AndroidHost.Say(line.Trim().Substring(4)); break;
                case "photo": AndroidHost.Photo(line.Trim().Substring(6)); break;
                case "gps": AndroidHost.SetLocation(double.Parse(a[1]), double.Parse(a[2])); break;
                case "media": AndroidHost.MediaEnd(); break;
                case "tap": case "type": case "enter": case "link": case "touch":
                    var v = view(1);
                    if (v == null) { Console.WriteLine("no view " + a[1] + " (see screen)"); return true; }
                    string arg = a.Length > 2 ? a[2] : "";
                    AndroidHost.Post(() => Act(v, a[0], arg));
                    break;
                // Any unknown word, "help" included, lands here and prints the list without
                // settling.
                default: Console.WriteLine("commands: screen, tap N, touch N down|move|up X Y, type N TEXT, enter N, link N URL, back, say TEXT, photo FILE, gps LAT LON, media end, wait SECONDS, quit"); return true;
            }
            Settle();
            return true;
        }

        static void Act(View v, string what, string arg)
        {
            switch (what)
            {
                case "tap": v.PerformClick(); break;
                case "type": ((TextView)v).Text = arg; break;
                case "enter":
                    v.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter));
                    v.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Enter));
                    break;
                case "link": ((WebView)v).NavigateAsLink(arg); break;
                case "touch":
                    string[] p = arg.Split(' ');
                    // Any first word other than down or move becomes Up; "down 10 20" sends a Down
                    // at x 10, y 20.
                    var action = p[0] == "down" ? MotionEventActions.Down : p[0] == "move" ? MotionEventActions.Move : MotionEventActions.Up;
                    long now = Environment.TickCount;
                    v.DispatchTouchEvent(MotionEvent.Obtain(now, now, action, float.Parse(p[1]), float.Parse(p[2]), 0));
                    break;
            }
        }
    }

    class Program
    {
        static void Main()
        {
            AndroidHost.Recorded += what => Console.WriteLine("> " + what);
            Host.Start();
            Console.WriteLine("LorlaLix started; type 'screen' to see it, 'help' for the commands.");
            string line;
            while (!AndroidHost.Ended && (line = Console.ReadLine()) != null)
            {
                // A throwing command prints its message and the loop goes on; only quit, end of
                // input or AndroidHost.Ended stop it.
                try { if (!Host.Execute(line)) break; }
                catch (Exception e) { Console.WriteLine("! " + e.Message); }
            }
        }
    }
}
