// Stand-in for the Android platform (Mono.Android): Android.App.Activity and its lifecycle, driven by AndroidHost
// on the one UI thread (start, finish, results, back, permissions).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : ContextWrapper
    {
        View contentView;
        Window window;
        Activity caller;
        int requestCode = -1;
        Result resultCode = Result.Canceled;
        Intent resultData;
        bool paused = true, stopped;
        readonly List<Action> results = new List<Action>();

        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public virtual Window Window => window ?? (window = new Window(this));
        public virtual IWindowManager WindowManager => Window.WindowManager;
        public Android.Media.Stream VolumeControlStream { get; set; }

        /// <summary>Host: the view tree set with SetContentView (null before).</summary>
        public View HostContentView => contentView;

        // ---------------- lifecycle (overridden by the app) ----------------
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        // ---------------- content ----------------
        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(this).Inflate(layoutResID, null));

        public virtual void SetContentView(View view)
        {
            if (view != null && view.LayoutParameters == null)
                view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            contentView = view;
        }

        public View FindViewById(int id) => contentView?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => contentView?.FindViewById<T>(id);

        /// <summary>
        /// Always returns true and changes nothing in this stub. On Android the feature is applied
        /// to the window, the result says whether it is supported, and a call made after the
        /// content is set throws.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        public void RunOnUiThread(Action action) => AndroidHost.RunOnUi(action);

        // ---------------- navigation ----------------
        public override void StartActivity(Intent intent) => Start(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Start(this, intent, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidHost.Post(Teardown);
        }

        // ---------------- permissions: every permission is granted ----------------
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // Every permission comes back Granted on a later post, with no prompt. On Android the
            // user or earlier choices decide each result.
            AndroidHost.Post(() => OnRequestPermissionsResult(requestCode, permissions,
                permissions.Select(p => Permission.Granted).ToArray()));
        }

        // ---------------- the host's side ----------------
        // 明示的インテントはアクティビティを開き、暗黙的インテントはフィルタ・端末 (カメラ等)・ブラウザへ
        internal static void Start(Activity caller, Intent intent, int requestCode)
        {
            var it = intent;
            if (it.Action == Intent.ActionChooser && it.Extras?.Get(Intent.ExtraIntent) is Intent inner) it = inner;
            Type type = it.Component ?? FindFilter(it);
            if (type != null)
            {
                AndroidHost.Post(() => Open(caller, intent, requestCode, type));
                return;
            }
            string device = AndroidHost.DeviceFor(it);
            if (device != null)
            {
                AndroidHost.Record(device + " opened");
                if (caller != null && requestCode >= 0)
                {
                    lock (AndroidHost.pending) AndroidHost.pending.Add(new AndroidHost.Pending { Caller = caller, RequestCode = requestCode, Kind = device });
                    AndroidHost.Post(caller.Leave);
                }
                return;
            }
            if (it.Action == Intent.ActionView && it.Data != null)
            {
                AndroidHost.Record("open URL " + it.Data);
                return;
            }
            throw new ActivityNotFoundException("No Activity found to handle " + intent);
        }

        static Type FindFilter(Intent it)
        {
            var app = AndroidHost.AppAssembly;
            if (app == null || it.Action == null) return null;
            // Only the action, scheme and host are matched here; Categories and the intent's Type
            // are not. Android also matches categories and MIME type.
            foreach (var t in app.GetTypes())
                foreach (IntentFilterAttribute f in t.GetCustomAttributes(typeof(IntentFilterAttribute), false))
                    if (f.Actions.Contains(it.Action)
                        && (f.DataScheme == null || f.DataScheme == it.Data?.Scheme)
                        && (f.DataHost == null || f.DataHost == it.Data?.Host))
                        return t;
            return null;
        }

        internal static void Open(Activity caller, Intent intent, int requestCode, Type type)
        {
            if (AndroidHost.Ended) return;
            // NewTask|ClearTask: 開いている画面をすべて閉じてから開く
            if ((intent.Flags & ActivityFlags.ClearTask) != 0) EndAll();
            var prev = AndroidHost.TopActivity;
            if (prev != null && !prev.paused) { prev.OnPause(); prev.paused = true; }
            var a = (Activity)Activator.CreateInstance(type);
            a.Intent = intent;
            a.caller = caller;
            a.requestCode = requestCode;
            lock (AndroidHost.stack) AndroidHost.stack.Add(a);
            // OnCreate always gets a null bundle here. Android passes the previously saved state
            // when it recreates an activity.
            a.OnCreate(null);
            a.OnStart();
            a.OnResume();
            a.paused = false;
            if (prev != null && !prev.stopped)
            {
                prev.OnStop();
                prev.stopped = true;
                var attr = (ActivityAttribute)Attribute.GetCustomAttribute(prev.GetType(), typeof(ActivityAttribute), false);
                if (attr != null && attr.NoHistory) prev.Finish();
            }
        }

        void Teardown()
        {
            if (IsDestroyed) return;
            bool wasTop = AndroidHost.TopActivity == this;
            if (!paused) { OnPause(); paused = true; }
            lock (AndroidHost.stack) AndroidHost.stack.Remove(this);
            if (caller != null && requestCode >= 0 && !caller.IsDestroyed)
            {
                int code = requestCode; var rc = resultCode; var data = resultData; var c = caller;
                caller.results.Add(() => c.OnActivityResult(code, rc, data));
            }
            if (wasTop) AndroidHost.TopActivity?.Return();
            if (!stopped) { OnStop(); stopped = true; }
            OnDestroy();
            IsDestroyed = true;
        }

        // 上のアクティビティ (または端末) から戻る: OnRestart, OnStart, OnActivityResult, OnResume
        void Return()
        {
            if (stopped) { OnRestart(); OnStart(); stopped = false; }
            var r = results.ToList();
            results.Clear();
            foreach (var a in r) a();
            if (paused) { OnResume(); paused = false; }
        }

        void Leave()
        {
            if (!paused) { OnPause(); paused = true; }
            if (!stopped) { OnStop(); stopped = true; }
        }

        internal void DeliverResult(int requestCode, Result resultCode, Intent data)
        {
            results.Add(() => OnActivityResult(requestCode, resultCode, data));
            if (AndroidHost.TopActivity == this) Return();
        }

        internal static void EndAll()
        {
            foreach (var a in AndroidHost.Activities.Reverse())
            {
                if (!a.paused) { a.OnPause(); a.paused = true; }
                if (!a.stopped) { a.OnStop(); a.stopped = true; }
                a.OnDestroy();
                a.IsDestroyed = a.IsFinishing = true;
            }
            lock (AndroidHost.stack) AndroidHost.stack.Clear();
            lock (AndroidHost.pending) AndroidHost.pending.Clear();
            foreach (var d in AndroidHost.OpenDialogs) d.Dismiss();
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }

    public class Application : ContextWrapper
    {
        static readonly Application instance = new Application();
        public static Context Context => instance;
    }
}
