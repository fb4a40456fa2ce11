using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using FileSystem;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>Web mode: the server's page config makes pages web pages, driven through their app:// bridge.</summary>
    public class WebModeTests : AppTest, IDisposable
    {
        public WebModeTests(AppFixture fixture) : base(fixture)
        {
            // Clearing first makes the app ask the server again, so it sees the ispage value set
            // on the next line and not a cached one.
            ForgetPageConfig();
            Data.pageIsWeb.startMainView.ispage = "1";
        }

        public void Dispose()
        {
            ForgetPageConfig();
            Common.UserInfoApp = new UserInfoEntity();
        }

        // the app keeps the page config for the process and caches it in key_rireki.json: gone, it asks the server
        static void ForgetPageConfig()
        {
            Common.PageIsWebInfo = null;
            File.Delete(CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json");
        }

        /// <summary>
        /// Compares the exact script text without escaping anything, so Answered("ScreenMode", "3")
        /// looks for doLinkPageByApp('ScreenMode','3'), and an escaped value must be passed in its
        /// escaped form.
        /// </summary>
        static bool Answered(string key, string value) =>
            Records().Contains("script javascript:WEB_COMMON.doLinkPageByApp('" + key + "','" + value + "');");

        [Fact]
        public void StartPageKeepsAKeyThroughTheBridgeAndSeguesToAPage()
        {
            Data.pageIsWeb.startViewForMy.title = "Skip,Ready,Wait,5";
            Start();
            Assert.Contains("load " + Fixture.Server.BaseUrl + "page/startMainView", Records());
            // Only the start of the text is checked: the first comma-separated part of the title,
            // then a newline and an opening parenthesis.
            Assert.Contains(Texts(), t => t.StartsWith("Skip\n("));

            // Arguments are separated by double underscores and URL-encoded, and the get on the
            // next line answers with the decoded value "English Reader 1".
            Link("app://action_connect?setmethod=CallSetMethodByJs=savekey__lastbook__English%20Reader%201");
            Link("app://action_connect?getmethod=CallGetMethodByJs=getkey__lastbook");
            Assert.True(Answered("CallGetMethodByJs", "English Reader 1"));

            // ScreenMode is set on the start page and carried to the controller the segue opens,
            // as the final assert checks.
            Link("app://action_connect?setvariable=ScreenMode=3");
            Link("app://action_connect?segue=to_set");
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);
            Assert.Equal("3", ((ShowSetController)AndroidHost.TopActivity).ScreenMode);
        }

        [Fact]
        public void HomeworkMenuPageHandsTheChosenTypeOnToItsPage()
        {
            Data.pageIsWeb.showHwkForMenu.ispage = "1";
            Start();
            Link("app://action_connect?setvariable=ScreenMode=12");
            Link("app://action_connect?segue=to_hwk");
            WaitFor(() => AndroidHost.TopActivity is ShowHwkController);
            // The JSON in ObjectData reaches the detail page, which is awaited until the question
            // text appears.
            Link("app://action_connect?setvariable=ObjectData={\"bookCd\":\"9784062748681\",\"homeworkKbn\":\"1\"}");
            Link("app://action_connect?segue=to_hwk_detail");
            WaitFor(() => AndroidHost.TopActivity is ShowHwkDetailController && Texts().Contains("What does Tom say in the morning?"));
        }

        [Fact]
        public void SetPageWebVariantAnswersItsPageAndReturnsToTheStartPage()
        {
            Data.pageIsWeb.showSetForSetting.ispage = "1";
            Start();
            Link("app://action_connect?setmethod=CallSetMethodByJs=login__user01__pass01");
            Link("app://action_connect?setvariable=ScreenMode=3");
            Link("app://action_connect?segue=to_set");
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);
            Assert.Contains("load " + Fixture.Server.BaseUrl + "page/showSetForSetting", Records());

            Link("app://action_connect?chgtitle=My%20settings");
            Assert.Contains("My settings", Texts());
            Link("app://action_connect?getvariable=ScreenMode");
            Assert.True(Answered("ScreenMode", "3"));
            Link("app://action_connect?setmethod=CallSetMethodByJs=clearuserinfo");
            Assert.False(Common.IsLogin);
            Assert.Null(FileSystemForUserInfo.ReadJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER).userId);

            // In web mode the back key goes to the page as doBackPageByApp, so the settings
            // controller stays on top.
            Host.Execute("back"); // the page decides
            Assert.Contains("script javascript:WEB_COMMON.doBackPageByApp();", Records());
            Assert.IsType<ShowSetController>(AndroidHost.TopActivity);

            // Finishing answers the start page under the key to_start with "3__": the ScreenMode,
            // a double underscore, then a part that is empty here.
            Link("app://action_finish");
            WaitFor(() => AndroidHost.TopActivity is StartViewController);
            Assert.True(Answered("to_start", "3__"));
            // the start page's links reach the start page again
            Link("app://action_connect?getvariable=FromPage");
            Assert.True(Answered("FromPage", "to_start"));
        }

        [Fact]
        public void BridgeTakesLinksOnlyFromTheAppsOwnPageAndOnlyForItsMembers()
        {
            Start();
            var start = (StartViewController)AndroidHost.TopActivity;
            // IsReStart is refused, so only some members can be set through the bridge.
            Link("app://action_connect?setvariable=IsReStart=True");
            Assert.False(start.IsReStart);
            Link("http://other.example/news"); // the page opens another site in its view
            Link("app://action_connect?setvariable=ScreenMode=3");
            Assert.Equal("", start.ScreenMode);
        }

        [Fact]
        public void StartPageGetsItsCodeBackAsWrittenAndDeletesANotification()
        {
            var old = new NotificationEntity { requestId = "T0001", title = "Old news" };
            FileSystemForNotification.WriteJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION, old);
            Common.ListNotification = new List<NotificationEntity> { old };
            Data.pageIsWeb.showSetForSetting.ispage = "1";
            Start();
            // The notification is removed both from the list in memory and from the JSON file.
            Link("app://action_connect?setmethod=CallSetMethodByJs=deletenotification__T0001");
            Assert.DoesNotContain(Common.ListNotification, n => n.requestId == "T0001");
            Assert.DoesNotContain(FileSystemForNotification.ReadJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION).Rireki, n => n.requestId == "T0001");

            Link("app://action_connect?setvariable=YqrCode=Tom%27s");
            Link("app://action_connect?setvariable=ScreenMode=3");
            Link("app://action_connect?segue=to_set");
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);
            Link("app://action_finish");
            WaitFor(() => AndroidHost.TopActivity is StartViewController);
            Assert.True(Answered("to_start", "3__Tom\\u0027s"));
        }
    }
}
