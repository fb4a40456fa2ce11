/*
 * Opens the online video tab of a fresh start and walks groups, sections and lessons by tapping
 * the views whose objData title matches. Each test checks the screen, the history file and any
 * downloaded files. Rireki reads the current user's history, and Loading tells when a page's
 * progress bar is gone. Each OpenOnlineTab starts the app again, which is how a test sees the tab
 * rebuilt.
 */
using System.IO;
using System.Linq;
using Android.App;
using FileSystem;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>Online video: courses, lessons and viewing history; the video screen (and downloads).</summary>
    public class OnlineVideoTests : AppTest
    {
        public OnlineVideoTests(AppFixture fixture) : base(fixture) { }

        static string Base => CommonFileNameConst.BASE_PERSONAL_PATH;
        /// <summary>
        /// The history file name ends in Common.UserId, so each user has a history of their own.
        /// </summary>
        static string RirekiFile => CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";

        /// <summary>
        /// A missing file, or one with no Rireki list, reads as an empty list.
        /// </summary>
        static System.Collections.Generic.List<OnlinevDetailEntity> Rireki() =>
            FileSystemForOnlinevRireki.ReadJsonForRireki(RirekiFile)?.Rireki ?? new System.Collections.Generic.List<OnlinevDetailEntity>();

        /// <summary>Taps the tappable view that carries the group, section or lesson with this title (its objData).</summary>
        static void TapEntry(string title) =>
            TapWhere(v => v.Clickable && v.GetType().GetField("objData")?.GetValue(v) is object o
                && o.GetType().GetProperty("title")?.GetValue(o) as string == title);

        // the page's loading indicator (a ProgressBar, which `screen` doesn't list) is still there
        static bool Loading(Android.Views.View v) =>
            v is Android.Widget.ProgressBar || (v is Android.Views.ViewGroup g && Enumerable.Range(0, g.ChildCount).Any(i => Loading(g.GetChildAt(i))));

        void OpenOnlineTab()
        {
            Start();
            WaitFor(() => Texts().Contains(L("LANG_TOOLBAR_HOME")));
            Tap(L("LANG_ONLINE_VIDEO_TITLE"));
            WaitFor(() => Texts().Contains(Data.onvGrps[0].title));
        }

        [Fact]
        public void GroupListFilterLessonHistoryAndDelete()
        {
            OpenOnlineTab();
            TapEntry(Data.onvGrps[0].title);
            // In the list a lesson's text starts with a space, while its objData title has none.
            WaitFor(() => Texts().Contains(" In the park"));
            Assert.Contains(" Breakfast", Texts());
            TapEntry("Outside"); // section filter
            Assert.Contains(" In the park", Texts());
            Assert.DoesNotContain(" Breakfast", Texts());
            TapEntry("In the park");
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("Playing in the park."));
            Tap("btn_RedArrow"); // previous lesson of the list
            WaitFor(() => Texts().Contains("Things in my room."));
            // Each opened lesson is added to the history; here the file holds "My room" then "In
            // the park".
            Assert.Equal(new[] { "My room", "In the park" }, Rireki().Select(r => r.title));

            OpenOnlineTab(); // the tab built again (the next start) shows the history strip, newest first
            WaitFor(() => Texts().Contains(L("LANG_ONLINE_VIDEO_RIREKI")));
            TapEntry("In the park"); // a history entry opens its lesson
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("Playing in the park."));
            // Opening a lesson from the strip puts it first in the history.
            Assert.Equal("In the park", Rireki()[0].title);
            Host.Execute("back");
            WaitFor(() => Texts().Contains(L("LANG_ONLINE_VIDEO_RIREKI")));
            // After the two delete taps the file holds no lesson and the strip is gone from the
            // tab.
            Tap("delete4");
            Tap("delete4");
            Assert.Empty(Rireki());
            Assert.DoesNotContain(L("LANG_ONLINE_VIDEO_RIREKI"), Texts());
        }

        [Fact]
        public void PlayFromUrlThenDownloadAndPlayTheFile()
        {
            OpenOnlineTab();
            TapEntry(Data.onvGrps[1].title);
            WaitFor(() => Texts().Contains(" Ni hao"));
            TapEntry("Ni hao");
            WaitFor(() => Texts().Contains("Say hello."));
            var url = Data.onvDetails.Single(d => d.title == "Ni hao").videoPath;
            Tap("video_play_ic");
            WaitFor(() => AndroidHost.TopActivity is ShowVideoController);
            // The first play streams from the lesson's URL on the server.
            Assert.Contains("video " + url, Records());
            Host.Execute("back");
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController);

            Tap("download_ic");
            // The download goes into a folder under the personal base path, with names taken from
            // the example data.
            var file = Path.Combine(Base, "V000000000002", "156V000000000002001001.mp4");
            WaitFor(() => File.Exists(file) && Host.Views().Any(v => Host.Describe(v).Contains("img=download_over_ic")));
            Tap("video_play_ic");
            // Once the file is downloaded, play uses the local file instead of the URL.
            WaitFor(() => Records().Contains("video " + file));
            Assert.Contains(Host.Views(), v => v is Android.Widget.SeekBar); // the media controller is shown
        }

        [Fact]
        public void LessonsShowWhenTheSectionListFails()
        {
            Data.onvSections.Add(null);    // the server fails the section list
            OpenOnlineTab();
            TapEntry(Data.onvGrps[0].title);
            WaitFor(() => Texts().Contains(" In the park") && Texts().Contains(" Breakfast"));
            // The failed section list must not raise an exception; the lessons still show,
            // unfiltered.
            Assert.DoesNotContain(Records(), r => r.StartsWith("exception"));
        }

        [Fact]
        public void GroupWithoutLessonsShowsAnEmptyList()
        {
            OpenOnlineTab();
            TapEntry(Data.onvGrps[2].title);
            WaitFor(() => AndroidHost.TopActivity is ShowDetailListViewController);
            WaitFor(() => !Loading(AndroidHost.TopActivity.HostContentView));   // the lessons' answer is in
            // With no lessons, the group's title is the only text on the page.
            Assert.Equal(new[] { Data.onvGrps[2].title }, Texts());
        }
    }
}
