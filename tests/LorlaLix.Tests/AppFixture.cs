using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>
    /// The DSB backend replacement in-process on a free loopback port, and the app's data folder (Mono's
    /// SpecialFolder.Personal, from the HOME that test.runsettings gives the test host); shared by the app's tests,
    /// which run one at a time.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public DSBServer.Server Server { get; } = new DSBServer.Server();
        public string DataDir { get; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public AppFixture()
        {
            // AppTest deletes every file and folder in DataDir before each test, so this stops the
            // run unless HOME points at the test folder.
            Assert.Contains("lorlalix-tests-home", DataDir);
            // the app polls on pool threads: its notification poll for the life of the process, as on a device
            ThreadPool.SetMinThreads(32, 32);
            Directory.CreateDirectory(DataDir);
            // Port 0 makes the server take a free loopback port. Server.Start sets BaseUrl, so the
            // next line has to come after this one.
            Server.Start(0);
            Environment.SetEnvironmentVariable("DSB_SERVER_URL", Server.BaseUrl);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>Each app test: the server's data as at start, a fresh data folder, and the app not started yet.</summary>
    [Collection("app")]
    public abstract class AppTest
    {
        protected readonly AppFixture Fixture;
        protected DSBServer.Data Data => Fixture.Server.Data;

        protected AppTest(AppFixture fixture)
        {
            Fixture = fixture;
            // Reloading data.json undoes what earlier tests did to Data and clears uploaded files.
            // BaseUrl stays the same, so "{BASE}" resolves as before.
            Fixture.Server.Load(DSBServer.Server.DefaultDataPath);
            foreach (var f in Directory.GetFileSystemEntries(fixture.DataDir))
                if (Directory.Exists(f)) Directory.Delete(f, true); else File.Delete(f);
        }

        /// <summary>Starts the app as the example does, with the policy already accepted and no newer version unless asked.</summary>
        protected void Start(bool policyAccepted = true, bool newVersion = false)
        {
            if (policyAccepted) FileSystem.FileSystemForUserInfo.WriteJsonForPrivacyPolicy(CommonFileNameConst.JSON_PATH_USER, true);
            if (!newVersion) Data.version["2"] = "1.0.0";
            Host.Start();
            WaitFor(() => AndroidHost.TopActivity is StartViewController);
        }

        protected static List<string> Texts() =>
            Host.Views().OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)).ToList();

        protected static void WaitFor(Func<bool> done, int seconds = 10)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                // Failing here rather than returning false puts the visible texts and the host's
                // records into the message.
                Assert.True(DateTime.Now < until, "timed out; the screen shows: " + string.Join(" | ", Texts()) + "; recorded: " + string.Join(" | ", AndroidHost.Records));
                Thread.Sleep(100);
            }
            // Lets the screen finish reacting once the condition holds, so the next tap sees
            // settled views.
            Host.Settle(200);
        }

        protected static string L(string key) => LANG.getString(key);

        /// <summary>Taps the first visible view showing this text (or image name); last: the last one (a dialog's, the newest page's).</summary>
        protected static void Tap(string textOrImage, bool last = false)
        {
            Predicate<View> shows = v => (v as TextView)?.Text == textOrImage || Host.Describe(v).Contains("img=" + textOrImage + " ");
            var views = Host.Views();
            int i = last ? views.FindLastIndex(shows) : views.FindIndex(shows);
            Assert.True(i >= 0, "no view '" + textOrImage + "'; the screen shows: " + string.Join(" | ", Texts()));
            // `tap` counts views from 1, as `screen` numbers them, so the 0-based index is shifted
            // by one.
            Host.Execute("tap " + (i + 1));
        }

        /// <summary>The number N (as `screen` shows it) of the first visible view that matches.</summary>
        protected static int Index(Func<View, bool> which)
        {
            int i = Host.Views().FindIndex(v => which(v));
            Assert.True(i >= 0, "no such view; the screen shows: " + string.Join(" | ", Texts()));
            return i + 1;
        }

        /// <summary>The page's link on the first web view of the top screen.</summary>
        protected static void Link(string url) => Host.Execute("link " + Index(v => v is WebView) + " " + url);

        /// <summary>Taps the first visible view that matches.</summary>
        protected static void TapWhere(Func<View, bool> which) => Host.Execute("tap " + Index(which));

        /// <summary>Presses the button or row that holds the last label showing this text (a row's views lie in its ForAddViews).</summary>
        protected static void Press(string text)
        {
            View v = Host.Views().LastOrDefault(x => (x as TextView)?.Text == text);
            Assert.True(v != null, "no '" + text + "'; the screen shows: " + string.Join(" | ", Texts()));
            var buttons = Host.Views().OfType<MyButton>().ToList();
            while (!v.Clickable && !buttons.Any(b => b.ForAddViews == v)) v = (View)v.Parent;
            // When several MyButtons share the same ForAddViews, the last one is used.
            View button = v.Clickable ? v : buttons.Last(b => b.ForAddViews == v);
            TapWhere(x => x == button);
        }

        protected static List<string> Records() => AndroidHost.Records.ToList();
    }
}
