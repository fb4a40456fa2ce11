/*
 * Drives the running app through the host's taps, typing and screen texts against the example
 * server's Data, and checks what reaches the screen, the server and userinfo.json on disk. StartAs
 * and StartOnMy bring each test to the My tab, StartAs after putting a user into both
 * Common.UserInfoApp and the file. Saved reads the file back, retrying while the app's poll
 * rewrites it. Common is static and outlives a test, so Dispose puts the login, language and
 * switch values back after each one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Webkit;
using Android.Widget;
using FileSystem;
using LorlaLix.Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>The My tab and the pages it opens: login and logout, personal data, settings, information, about us.</summary>
    public class MyTests : AppTest, IDisposable
    {
        public MyTests(AppFixture fixture) : base(fixture) { }

        /// <summary>
        /// xUnit disposes each instance after its one test; without this a login, a language or a
        /// switch left in the static Common would change how the next test starts.
        /// </summary>
        public void Dispose()
        {
            Common.UserInfoApp = new UserInfoEntity();
            Common.PageIsWebInfo = null;
            Common.Lang = "Zh";
            Common.IsFeedbackOpen = false;
            Common.IsAllowNotification = true;
        }

        static string UserFile => CommonFileNameConst.JSON_PATH_USER;

        // userinfo.json as stored (the app's 20 s poll rewrites it now and then: read it whole)
        static JObject Saved()
        {
            // Attempts 0 to 19 that throw sleep 50 ms and retry; at i = 20 the filter is false and
            // the exception escapes, so a file that stays unreadable fails the test after about 1
            // s of retries.
            for (int i = 0; ; i++)
            {
                try { return JObject.Parse(File.ReadAllText(UserFile)); }
                catch (Exception) when (i < 20) { Thread.Sleep(50); }
            }
        }

        // logged in as a login leaves it: the user in userinfo.json, read by the start
        void StartAs(string userId)
        {
            // First throws when Data has no user with this id, so only ids from the example data
            // work here.
            Common.UserInfoApp = Data.users.First(u => u.userId == userId);
            // Written before Start because the start reads the login from this file, not only from
            // Common.
            FileSystemForUserInfo.WriteJsonForUserInfo(UserFile, Common.UserInfoApp);
            StartOnMy();
        }

        void StartOnMy()
        {
            Start();
            // The toolbar text has to be on screen before the tap can find it.
            WaitFor(() => Texts().Contains(L("LANG_TOOLBAR_MY")), 15);
            Tap(L("LANG_TOOLBAR_MY"));
        }

        /// <summary>
        /// Sends "type N text", where N is the 1-based place in Host.Views() of the nth view of
        /// type T, with nth counted from 0. With views [MyLabel, MyTextField, MyButton,
        /// MyTextField], Type&lt;MyTextField&gt;("x", 1) picks index 3 and sends "type 4 x".
        /// ElementAt throws if there are fewer matches.
        /// </summary>
        static void Type<T>(string text, int nth = 0) where T : EditText =>
            Host.Execute("type " + (Host.Views().Select((v, i) => (v, i)).Where(p => p.v is T).ElementAt(nth).i + 1) + " " + text);

        [Fact]
        public void LogInOnTheWebStartPageAndOutFromSettings()
        {
            Data.pageIsWeb.startMainView.ispage = "1";
            Start();
            WaitFor(() => Host.Views().Any(v => v is WebView));
            Link("app://action_connect?setmethod=CallSetMethodByJs=login__user01__wrong");
            // A wrong password must leave the app logged out; only the right one stores the user.
            Assert.False(Common.IsLogin);
            Link("app://action_connect?setmethod=CallSetMethodByJs=login__user01__pass01");
            Assert.Equal("Xiao Ming", (string)Saved()["UserInfo"]["nickName"]);

            // the native start with its My tab, as the user left it
            Common.PageIsWebInfo = null;
            File.Delete(CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json");
            Data.pageIsWeb.startMainView.ispage = "0";
            StartOnMy();
            WaitFor(() => Texts().Contains("Xiao Ming"));
            Tap(L("LANG_USER_SETTING"));
            Tap(L("LANG_BTN_LOGOUT"));
            Assert.Contains(L("LANG_INF_LOGOUT"), Texts());
            // The second tap answers the logout prompt; afterwards userinfo.json still has a
            // UserInfo object, but its userId is null.
            Tap(L("LANG_BTN_LOGOUT"), true);
            WaitFor(() => AndroidHost.TopActivity is StartViewController && Texts().Contains(L("LANG_MSG_NOT_LOGIN")));
            Assert.Equal(JTokenType.Null, Saved()["UserInfo"]["userId"].Type);
        }

        [Fact]
        public void PersonalShowsAvatarNicknameAndUserId()
        {
            StartAs("user02");
            Tap(L("LANG_SET_TTL_PERSONAL"));
            WaitFor(() => Host.Views().Any(v => Host.Describe(v).Contains("img=picture")));
            Assert.Contains("Hanako", Texts());
            Assert.Contains("user02", Texts());
        }

        [Fact]
        public void NicknameIsSentStoredAndShownAnEmptyOneToo()
        {
            StartAs("user01");
            Tap(L("LANG_SET_TTL_PERSONAL"));
            // A real nickname and an empty one go through the same submit, and each must reach the
            // server and the file.
            foreach (string name in new[] { "Ming", "" })
            {
                Press(L("SET_PERSONAL_NICKNAME"));
                Type<MyTextField>(name);
                Tap(L("LANG_BTN_SUBMIT"));
                // Waiting on the server's copy as well means the file is read only after the
                // submit has been answered.
                WaitFor(() => AndroidHost.TopActivity is ShowSetController && Data.users[0].nickName == name);
                Assert.Equal(name, (string)Saved()["UserInfo"]["nickName"]);
            }
            // Only the texts after the last personal title are checked, which is the page now on
            // top, refreshed with the new name.
            Assert.DoesNotContain("Xiao Ming", Texts().Skip(Texts().LastIndexOf(L("LANG_SET_TTL_PERSONAL"))));
            Host.Execute("back");
            // Back on the My tab the name is now empty, so not even "Ming" is left.
            Assert.DoesNotContain("Ming", Texts());
        }

        [Fact]
        public void ChosenPictureIsSentAsTheAvatar()
        {
            // cover.png sits in a files folder beside the server's default data path.
            string picture = Path.Combine(Path.GetDirectoryName(DSBServer.Server.DefaultDataPath), "files", "cover.png");
            StartAs("user01");
            Tap(L("LANG_SET_TTL_PERSONAL"));
            Press(L("SET_PERSONAL_HEADPIC"));
            Tap("camra");
            Tap(L("LANG_BTN_CHOOSE_PIC"));
            Assert.Equal("15", ((StartOpenFolderController)AndroidHost.TopActivity).ScreenMode);
            Host.Execute("photo " + DSBServer.Server.DefaultDataPath);   // no picture: asked to choose again
            WaitFor(() => Texts().Contains(L("LANG_TITLE_DETAIL_NO_DATA")));
            // Submit on the no-data message goes back to choosing, and the second photo is a real
            // picture.
            Tap(L("LANG_BTN_SUBMIT"));
            Host.Execute("photo " + picture);
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);
            // the pixels went as bytes with their size: the server made a PNG of them
            Assert.Matches("/files/avatar_user01_[0-9]+[.]png$", Data.users[0].userPic);
            // The file keeps the same path the server stored.
            Assert.Equal(Data.users[0].userPic, (string)Saved()["UserInfo"]["userPic"]);
        }

        [Fact]
        public void LanguageRebuildsSettingsAndTheMyTab()
        {
            StartAs("user01");
            Tap(L("LANG_USER_SETTING"));
            Press(L("LANG_TITLE_LANGUAGE"));
            // Choosing Japanese must reach the file ("Ja"), the context string sent to the server
            // and the open settings page.
            Press("日本語");
            Tap(L("LANG_BTN_SUBMIT"));
            WaitFor(() => AndroidHost.TopActivity is ShowSetController && Texts().Contains("言語設定"));
            Assert.Equal("Ja", (string)Saved()["Lang"]);
            Assert.Contains("\"lang\":\"Ja\"", BaseService.SetCtx());
            // the page's own return to the start page (the logout hands back "logout"): the My tab is built again
            Tap(L("LANG_BTN_LOGOUT"));
            Tap(L("LANG_BTN_LOGOUT"), true);
            // After the logout's return, the start page rebuilds its My tab in Japanese.
            WaitFor(() => AndroidHost.TopActivity is StartViewController && Texts().Contains("マイページ"));
            Assert.Contains("ヘルプとフィードバック", Texts());
        }

        [Fact]
        public void SwitchesAreStoredAndNotificationsStopWhenOff()
        {
            StartOnMy();
            Tap(L("LANG_USER_SETTING"));
            Press(L("LANG_TITLE_PRIVACY"));
            // The first switch, the feedback one, starts off; the second, allowing notifications,
            // starts on. One tap each flips both, which the file must show as (true, false).
            var switches = Host.Views().OfType<MySwitch>().ToList();
            Assert.False(switches[0].Checked);
            Assert.True(switches[1].Checked);
            foreach (var s in switches) TapWhere(v => v == s);
            Assert.Equal((true, false), ((bool)Saved()["IsFeedbackOpen"], (bool)Saved()["AllowNotification"]));

            // the next poll (every 20 s) fetches a new notification and posts nothing
            Data.notifications.Add(new NotificationEntity { requestId = "N0009", title = "Quiet", content = "not posted", updateDt = "2999-01-01 00:00:00" });
            // NotificationDt changes only when a poll has run, so waiting up to 25 s covers one 20
            // s period.
            string polled = Common.NotificationDt;
            WaitFor(() => Common.NotificationDt != polled, 25);
            // The notification was fetched, but with the switch off nothing was posted for it.
            Assert.DoesNotContain(Records(), r => r.Contains("Quiet"));
        }

        [Fact]
        public void PrivacyLoadsThePolicyPage()
        {
            StartOnMy();
            Tap(L("LANG_TITLE_PRIVACY"));
            // Single also fails if the page holds no WebView or more than one.
            Assert.Equal("http://docs.example/dsbh30/privacylist.html", Host.Views().OfType<WebView>().Single().Url);
        }

        [Fact]
        public void HelpListsTheServersHelpAndShowsOne()
        {
            Data.help[1].content += " \U0001F600";    // a character outside the basic plane
            StartOnMy();
            Tap(L("LANG_USER_HELP"));
            Press(L("LANG_TITLE_HELP"));
            // Every help title from the server has to be listed, including the one whose content
            // gained the emoji.
            WaitFor(() => Data.help.All(h => Texts().Contains(h.title)));
            Press(Data.help[1].title);
            WaitFor(() => Texts().Contains(Data.help[1].content));
        }

        [Fact]
        public void FeedbackOpensWithItsAnswersAndTakesAnAnswer()
        {
            // The first answer to the first feedback; the detail page must show its texts.
            var ans = Data.feedbackAnswers[0];
            StartAs("user01");
            Tap(L("LANG_USER_HELP"));
            Press(L("LANG_TITLE_FEEDBACK"));
            WaitFor(() => Texts().Contains(Data.feedbacks[0].title));
            Press(Data.feedbacks[0].title);
            WaitFor(() => Texts().Contains(ans.content));
            Assert.Single(Texts(), ans.userId);    // the time label shows the date, not the user again
            Assert.Contains(ans.updateDt, Texts());

            // The first tap opens the answer input and the second sends it; the server then stores
            // the answer under the logged-in user.
            Tap(L("LANG_SETINFO_BTN_ANSFEEDBACK"));
            Type<MyTextField>("Thank you!");
            Tap(L("LANG_SETINFO_BTN_ANSFEEDBACK"), true);
            WaitFor(() => Texts().Contains("Thank you!"));
            Assert.Equal("user01", Data.feedbackAnswers.Last().userId);
        }

        [Fact]
        public void WrittenFeedbackNeedsTitleAndContentAndIsListed()
        {
            Common.IsFeedbackOpen = true;    // the switch on, as SwitchesAreStoredAndNotificationsStopWhenOff leaves it
            FileSystemForUserInfo.WriteJsonForFeedbackOpen(UserFile, true);
            StartAs("user01");
            Tap(L("LANG_USER_HELP"));
            Press(L("LANG_TITLE_FEEDBACK"));
            Press(L("LANG_BTN_FEEDBACK"));
            // Content without a title is refused with the not-input message, and nothing is sent.
            Type<MyTextView>("Please add more picture books.");
            Tap(L("LANG_SETINFO_BTN_FEEDBACK"));
            Assert.Contains(L("LANG_MSG_NOTINPUT"), Texts());
            Tap("OK");
            Type<MyTextField>("More books");
            Tap(L("LANG_SETINFO_BTN_FEEDBACK"));
            WaitFor(() => AndroidHost.TopActivity is ShowSetDetailController && Texts().Contains("More books"));
            var f = Data.feedbacks.Last();
            // The server's last feedback is the new one, with its user, openKbn and content.
            Assert.Equal(("user01", "0", "Please add more picture books."), (f.userId, f.openKbn, f.content));
        }

        [Fact]
        public void AnswerAndWriteFeedbackAskForALoginWhenLoggedOut()
        {
            // Without StartAs no user is written, so both feedback actions stop at the login
            // message and the info page stays on top.
            StartOnMy();
            Tap(L("LANG_USER_HELP"));
            Press(L("LANG_TITLE_FEEDBACK"));
            WaitFor(() => Texts().Contains(Data.feedbacks[0].title));
            Press(L("LANG_BTN_FEEDBACK"));
            Assert.Contains(L("LANG_MSG_NOT_LOGIN"), Texts());
            Tap("OK");
            Press(Data.feedbacks[0].title);
            Tap(L("LANG_SETINFO_BTN_ANSFEEDBACK"));
            Assert.Contains(L("LANG_MSG_NOT_LOGIN"), Texts());
            Assert.IsType<ShowSetInfoController>(AndroidHost.TopActivity);
        }

        [Fact]
        public void AboutUsShowsItsText()
        {
            StartOnMy();
            Tap(L("LANG_ABOUT_US"));
            Assert.Contains(L("LANG_INFO_WELCOME"), Texts());
        }
    }
}
