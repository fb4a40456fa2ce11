/*
 * Checks what a start brings: the five tabs and the My entries with their ScreenMode, the privacy
 * policy and newer-version dialogs, the version page and the polled notifications. Each test sets
 * the server's Data and the stored userinfo.json before Start. It then reads back dialogs, screen
 * texts, the host's Records and the files. The class has no Dispose, so a test that changes Common
 * puts it back itself, as the first one does in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Graphics;
using FileSystem;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>The start: SplashActivity to the native start page with its five tabs; the policy, the version, the notifications.</summary>
    public class StartTests : AppTest
    {
        public StartTests(AppFixture fixture) : base(fixture) { }

        static string UserFile => CommonFileNameConst.JSON_PATH_USER;

        [Fact]
        public void StartReachesTheFiveTabsAndEachShowsItsPage()
        {
            // Setting Common alone stands for the login here; the finally puts an empty user back
            // for later tests.
            var user = Data.users[0];
            Common.UserInfoApp = user; // logged in, as a login leaves it
            try
            {
                Start();
                WaitFor(() => Texts().Contains(L("LANG_TOOLBAR_HOME")) && Host.Views().Any(v => Host.Describe(v).Contains("img=scanBtn")));
                Tap(L("LANG_ONLINE_VIDEO_TITLE"));
                WaitFor(() => Texts().Contains(Data.onvGrps[0].title));
                Tap(L("LANG_TOOLBAR_BOOKSHOP"));
                WaitFor(() => Texts().Contains(Data.books[0].bookMei));
                Tap(L("LANG_TOOLBAR_OTHER"));
                WaitFor(() => Texts().Contains(L("LANG_OTHER_TODIC")));

                // My: nickname, avatar and the entries that open to_set with their ScreenMode
                Tap(L("LANG_TOOLBAR_MY"));
                WaitFor(() => Texts().Contains(user.nickName) && Host.Views().Any(v => Host.Describe(v).Contains("img=picture")));
                // Each My entry paired with the ScreenMode string its settings page must get.
                var entries = new[] { ("LANG_SET_TTL_PERSONAL", "5"), ("LANG_TITLE_NOTIFICATION", "8"), ("LANG_USER_SETTING", "3"),
                    ("LANG_USER_HELP", "4"), ("LANG_VERSION_INFO", "1"), ("LANG_ABOUT_US", "2"), ("LANG_TITLE_PRIVACY", "7") };
                foreach (var (title, mode) in entries)
                {
                    Tap(L(title));
                    WaitFor(() => AndroidHost.TopActivity is ShowSetController);
                    Assert.Equal(mode, ((ShowSetController)AndroidHost.TopActivity).ScreenMode);
                    // The privacy entry is last, so it alone is left open.
                    if (mode != "7") { Host.Execute("back"); WaitFor(() => AndroidHost.TopActivity is StartViewController); }
                }
            }
            finally { Common.UserInfoApp = new UserInfoEntity(); }
        }

        [Fact]
        public void PolicyIsAskedOnceAndRefusingEndsTheApp()
        {
            var policy = Data.privacyPolicy;
            // Stored as not accepted, so the start must ask.
            FileSystemForUserInfo.WriteJsonForPrivacyPolicy(UserFile, false);
            Start(policyAccepted: false);
            WaitFor(() => Texts().Contains(policy.title), 30);
            Tap(policy.buttonOk);
            Assert.True(FileSystemForUserInfo.ReadJsonForPrivacyPolicy(UserFile));
            Assert.DoesNotContain(policy.title, Texts());

            // The answer is kept in the file, so a start in the same data folder must not ask
            // again within a second of settling.
            Start(policyAccepted: false); // the next start, same data folder
            Host.Settle(1000);
            Assert.DoesNotContain(policy.title, Texts());

            FileSystemForUserInfo.WriteJsonForPrivacyPolicy(UserFile, false);
            Start(policyAccepted: false);
            WaitFor(() => Texts().Contains(policy.title), 30);
            // Cancel ends the app, which the host records.
            Tap(policy.buttonCancel);
            WaitFor(() => AndroidHost.Ended);
            Assert.Contains("app ended", Records());
        }

        [Fact]
        public void NewerVersionShowsTheDownloadDialogOnceAndTheVersionPage()
        {
            Start(newVersion: true);
            string newer = Data.version["2"];
            WaitFor(() => AndroidHost.OpenDialogs.Count > 0);
            Assert.Contains(string.Format(L("LANG_MSG_VERSION"), newer), Texts());
            // The offered version is stored in the file along with showing the dialog.
            Assert.Equal(newer, FileSystemForUserInfo.ReadJsonForNewVersion(UserFile));
            Tap(L("LANG_MSG_BTN_DOWNLOAD"));
            Assert.Contains("open URL " + CommonFileNameConst.LINK_ANDROID_SHOP_CHINA, Records());
            Thread.Sleep(3500); // the check repeats every 3 s
            // By now the check has run again, yet no dialog belongs to the top activity, so the
            // dialog was not shown a second time.
            Assert.DoesNotContain(AndroidHost.OpenDialogs, d => d.Context == AndroidHost.TopActivity);

            Tap(L("LANG_TOOLBAR_MY"));
            Tap(L("LANG_VERSION_INFO"));
            WaitFor(() => Texts().Contains(string.Format(L("LANG_SET_NEW_VERSION"), newer)));
            // The version page shows both the offered version and the installed one.
            Assert.Contains(L("LANG_INFO_VARSION") + Common.Version, Texts());
        }

        [Fact]
        public void AVersionWithATwoDigitPartIsNewerThanTheOneLastOffered()
        {
            // Compared as strings, "1.9.0" would rank above "1.10.0" because '9' > '1'; compared
            // part by part as numbers, 10 > 9, so the dialog must show.
            FileSystemForUserInfo.WriteJsonForNewVersion(UserFile, "1.9.0");
            Data.version["2"] = "1.10.0";
            Start(newVersion: true);
            WaitFor(() => AndroidHost.OpenDialogs.Count > 0);
            Assert.Contains(string.Format(L("LANG_MSG_VERSION"), "1.10.0"), Texts());
        }

        [Fact]
        public void BothStartDialogsAtOnceEachButtonCallsItsOwnHandler()
        {
            FileSystemForUserInfo.WriteJsonForPrivacyPolicy(UserFile, false);
            Start(policyAccepted: false, newVersion: true);
            WaitFor(() => Texts().Contains(Data.privacyPolicy.title) && AndroidHost.OpenDialogs.Count > 0);
            // The policy OK stores the acceptance and must not run the download dialog's handler,
            // so no URL opens until download is tapped.
            Tap(Data.privacyPolicy.buttonOk);
            Assert.True(FileSystemForUserInfo.ReadJsonForPrivacyPolicy(UserFile));
            Assert.DoesNotContain(Records(), r => r.StartsWith("open URL"));
            Tap(L("LANG_MSG_BTN_DOWNLOAD"));
            Assert.Contains("open URL " + CommonFileNameConst.LINK_ANDROID_SHOP_CHINA, Records());
        }

        [Fact]
        public void InputDialogLeftEmptyThenTheWarningsOkCallsNoHandler()
        {
            Start();
            var got = new List<string>();
            var top = AndroidHost.TopActivity;
            // Shown on the UI thread with got.Add as the answer handler. The OK tap on empty input
            // brings up a warning, and the warning's OK must not call the handler.
            AndroidHost.Post(() => MessageBox.Show(top, "Name", "Your name?", "OK", "Cancel", got.Add));
            Host.Settle();
            Tap("OK", true);
            Assert.Contains("Please input something.", Texts());
            Tap("OK", true);
            Assert.Empty(got);
        }

        [Fact]
        public void VersionPageComparesEachPartAsANumber()
        {
            Start();
            Tap(L("LANG_TOOLBAR_MY"));
            Tap(L("LANG_VERSION_INFO"));
            var page = (BaseController)AndroidHost.TopActivity;
            string installed = Common.Version;
            Common.Version = "1.9.0";    // installed 1.9.0, the server has 1.10.0
            Data.version["2"] = "1.10.0";
            // The page is built while Common.Version is 1.9.0, and the real value goes back in the
            // same posted action, after the constructor has read it.
            AndroidHost.Post(() => { new ShowSetForVersion(page.View, page, L("LANG_VERSION_INFO")); Common.Version = installed; });
            WaitFor(() => Texts().Contains(string.Format(L("LANG_SET_NEW_VERSION"), "1.10.0")));
            Assert.Contains(L("LANG_SET_VERSION_UPDATE"), Texts());
        }

        [Fact]
        public void NotificationsArePolledStoredPostedCountedAndRead()
        {
            // as a new process has them (the poll runs every 20 s for the whole process)
            Common.ListNotification = null;
            Common.NotificationDt = null;
            Common.IsAllowNotification = true;
            Start();
            var all = Data.notifications;
            // The notification with the oldest updateDt is the one the test waits to see posted.
            var first = all.OrderBy(n => n.updateDt).First();
            WaitFor(() => Records().Contains("notification " + first.title + ": " + first.content), 30);
            // Every notification is stored, not only the one that was posted.
            Assert.Equal(all.Count, FileSystemForNotification.ReadJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION).Rireki.Count);
            // The badge shows the unread count, all of them at first.
            WaitFor(() => Texts().Contains(all.Count.ToString())); // the badge

            Tap(L("LANG_TOOLBAR_MY"));
            Tap(L("LANG_TITLE_NOTIFICATION"));
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);
            // Unread titles are shown in bold.
            Assert.All(all, n => Assert.Equal(TypefaceStyle.Bold, Label(n.title).Typeface.Style));
            TapWhere(v => (v as MyButton)?.objData is NotificationEntity n && n.requestId == first.requestId);
            WaitFor(() => AndroidHost.TopActivity is ShowSetDetailController && Texts().Contains(first.content));
            // Opening the notification marks it read in the stored file.
            Assert.True(FileSystemForNotification.ReadJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION)
                .Rireki.Single(n => n.requestId == first.requestId).isRead);

            Host.Execute("back");
            Host.Execute("back");
            // Back on the start page, the badge counts one less.
            WaitFor(() => Texts().Contains((all.Count - 1).ToString()));
        }

        [Fact]
        public void AStartPageThatIsGoneStopsItsVersionCheck()
        {
            // The server writes its calls into this log, and the test locks it while clearing and
            // counting.
            var calls = new System.IO.StringWriter();
            Fixture.Server.Log = calls;
            try
            {
                Start();
                // The second Start replaces the first start page, which must stop its 3 s check.
                Start(); // the next start: the first start page is gone
                Thread.Sleep(4000); // the check repeats every 3 s
                lock (calls) calls.GetStringBuilder().Clear();
                Thread.Sleep(6500);
                // Over 6.5 s, one 3 s check calls the server 2 or 3 times. A check still running
                // for the gone page would make it at least 4, so 1 to 3 means only one timer is
                // left.
                lock (calls) Assert.InRange(Regex.Matches(calls.ToString(), "Set.getNewVersion").Count, 1, 3);
            }
            finally { Fixture.Server.Log = null; }
        }

        /// <summary>
        /// First throws if no MyLabel has exactly this text.
        /// </summary>
        static MyLabel Label(string text) => Host.Views().OfType<MyLabel>().First(l => l.Text == text);
    }
}
