/*
 * Drives the app's book screens end to end against the in-process DSB backend replacement. The
 * base constructor reloads the server's data and empties the data folder, so each test can freely
 * edit Data, start the app, act through Host commands, and check the screen, Records() and the
 * JSON files the app writes. OpenBook and OpenSection hold the common path 书城, cover, section
 * list, section; TapBy finds the tappable view beside a label. Picture draws a code PNG that the
 * "photo" command hands to the camera. Stall gives a port that never answers, so a download stays
 * running until a tap stops it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Widget;
using CommonTool;
using FileSystem;
using LorlaLix.Example;
using ReadYQRCode;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>Books: scan, shop, section list, text/picture/web sections, downloads, like, shops, reading history.</summary>
    public class BookTests : AppTest
    {
        /// <summary>
        /// The yqrCd that history must hold after the English Reader's first section opens; it is
        /// "156" and that book's ISBN, as Picture encodes them, followed by "001001".
        /// </summary>
        const string Reader11 = "1569784062748681001001";

        public BookTests(AppFixture fixture) : base(fixture)
        {
            Common.ListTypeOfPage = new System.Collections.Generic.List<System.Type> { typeof(StartViewController) };   // as a new process has it
            // every start page keeps a pool thread in its 3-second version loop: earlier tests' loops must not hold up this one's work
            System.Threading.ThreadPool.SetMinThreads(200, 200);
        }

        string Base => Fixture.Server.BaseUrl;
        static string Personal => CommonFileNameConst.BASE_PERSONAL_PATH;
        static string Rireki => CommonFileNameConst.JSON_PATH_RIREKI + ".json";
        static string BookRireki => CommonFileNameConst.JSON_PATH_BOOK_RIREKI + ".json";

        // the nearest tappable view before (step -1) or after (step 1) the first one showing text
        static void TapBy(string text, int step, bool last = false)
        {
            var views = Host.Views();
            // With last, the search runs from the end, so a label repeated on screen (a grid and a
            // strip, a page and a dialog) resolves to the newest one.
            int i = last ? views.FindLastIndex(v => (v as TextView)?.Text == text) : views.FindIndex(v => (v as TextView)?.Text == text);
            Assert.True(i >= 0, "no '" + text + "'; the screen shows: " + string.Join(" | ", Texts()));
            // The loop steps before it checks, so the label itself is never the target; if nothing
            // tappable lies in that direction, the index leaves the list and the indexer throws.
            do i += step; while (!Host.Describe(views[i]).EndsWith("(tap)"));
            // Screen numbers are 1-based while FindIndex is 0-based, hence i + 1.
            Host.Execute("tap " + (i + 1));
        }

        static void Do(string command) => Host.Execute(command);

        // the view N of `screen` showing this image
        static int ViewWith(string image) => Host.Views().FindIndex(v => Host.Describe(v).Contains("img=" + image + " ")) + 1;

        // a PNG of the code as the 004 example writes it; without a code, a plain white picture
        string Picture(string isbn)
        {
            string file = Path.Combine(Fixture.DataDir, (isbn ?? "none") + ".png");
            // A null code gets a 1×1 table of 255, so the whole picture is white and nothing can
            // be read from it.
            byte[,] code = isbn == null ? new byte[1, 1] { { 255 } } : CreateYQRCode.CreateYQRCodeByInf("156", isbn, 1, 1);
            // Each module is 8 px with a 40 px margin on every side: a 1×1 table gives 8 + 80 = 88
            // px.
            int size = code.GetLength(0) * 8 + 80;
            using (var png = new Bitmap(size, size))
            {
                for (int y = 0; y < size; y++)
                    for (int x = 0; x < size; x++)
                    {
                        // Integer division truncates toward zero, so x from 33 to 39 would also
                        // give column 0; the x >= 40 and y >= 40 checks keep the margin white.
                        int r = (y - 40) / 8, c = (x - 40) / 8;
                        // The code's byte is used directly as the grey level of all three
                        // channels.
                        int v = y >= 40 && x >= 40 && r < code.GetLength(0) && c < code.GetLength(1) ? code[r, c] : 255;
                        png.SetPixel(x, y, Color.FromArgb(v, v, v));
                    }
                png.Save(file, ImageFormat.Png);
            }
            return file;
        }

        // 书城 -> the book's cover -> its section list
        void OpenBook(string bookMei)
        {
            Start();
            Tap("书城");
            WaitFor(() => Texts().Contains("日语") && Texts().Contains(bookMei));
            // The cover comes before its title in the grid, so the search goes backwards from the
            // last title.
            TapBy(bookMei, -1, true);    // its cover in a language grid
            // Waiting for the "全部" tab as well as the activity makes sure the list has been built
            // before the caller looks at it.
            WaitFor(() => AndroidHost.TopActivity is ShowDetailListViewController && Texts().Contains("全部"));
        }

        // section list -> the item of this section
        void OpenSection(string bookMei, string item, string title)
        {
            OpenBook(bookMei);
            WaitFor(() => Texts().Contains(item));
            // A section row's tappable view follows its label.
            TapBy(item, 1);
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains(title));
        }

        [Fact]
        public void ScanAndFolderOpenTheBookOfTheCodeAndAPictureWithoutCodeAsksAgain()
        {
            Start();
            Tap("scanBtn");
            Do("photo " + Picture(null));
            WaitFor(() => Texts().Contains("暂无数据"));
            // Dismissing the "暂无数据" box reopens the camera, so two "camera opened" records are
            // expected.
            Tap("确定");
            Assert.Equal(2, Records().Count(r => r == "camera opened"));
            Do("photo " + Picture("9784062748681"));
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("Good morning, Tom! Good morning, Lily!"));
            Assert.Equal(Reader11, FileSystemForRireki.ReadJsonForRireki(Rireki).Rireki[0].yqrCd);

            Do("back");
            WaitFor(() => AndroidHost.TopActivity is StartViewController);
            Tap("openFolderBtn");
            Do("photo " + Picture("9787544253994"));
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("horse"));
        }

        [Fact]
        public void ShopShowsTheServersBooksAndKeepsATappedOneUntilItsBadgeIsTapped()
        {
            OpenBook("Animals Picture Book");
            Assert.Equal("9787544253994", FileSystemForBookRireki.ReadJsonForRireki(BookRireki).Rireki[0].bookCd);

            // The book history strip is read only when the shop is built, so the app is started
            // again to see the book just opened.
            Start();    // the strip is built when the shop is
            Tap("书城");
            WaitFor(() => ViewWith("bookDelteBtn") > 0);
            Assert.Contains("推荐", Texts());
            Assert.Equal(new[] { "中文", "英语", "日语" }, Texts().Where(t => t == "中文" || t == "英语" || t == "日语"));
            // The badge belongs to the one book kept in history; tapping it removes both the badge
            // and the history entry.
            Do("tap " + ViewWith("bookDelteBtn"));
            Assert.Equal(0, ViewWith("bookDelteBtn"));
            Assert.Empty(FileSystemForBookRireki.ReadJsonForRireki(BookRireki).Rireki);
        }

        [Fact]
        public void SectionsWithoutTheirOwnPictureTakeTheBooks()
        {
            Data.sections[0].bookPic = "own.png";
            // Calls the service directly and skips the UI: the first section keeps its own picture
            // and the second takes the "book.png" passed in.
            var sections = WebMstService.getSectionListInfoByBookCd(null, "156", "9784062748681", "book.png");
            Assert.Equal(new[] { "own.png", "book.png" }, sections.Select(s => s.bookPic));
        }

        [Fact]
        public void SectionListShowsTabsItemsAndHomeworkAndATabFilters()
        {
            OpenBook("English Reader 1");
            WaitFor(() => ViewWith("ico_memo_blue") > 0);
            Assert.Contains(" 1-1 Good morning", Texts());
            // The tab comes before the lesson label, and choosing Lesson 2 hides Lesson 1's items.
            TapBy("Lesson 2 My friend", -1);
            Assert.DoesNotContain(" 1-1 Good morning", Texts());
            TapBy(" 2-1 My friend", 1);
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("This is my friend. I like my friend."));
            Assert.Contains("play " + Base + "files/audio.mp3", Records());   // autoPalySts "1"
        }

        [Fact]
        public void TextSectionPlaysCyclesTheRememberedLoopAndGoesOnWhenTheAudioEnds()
        {
            OpenSection("English Reader 1", " 1-1 Good morning", "Good morning, Tom! Good morning, Lily!");
            Tap("icon_audio");
            Assert.Contains("play " + Base + "files/audio.mp3", Records());
            // Each tap on the loop control moves to the next mode: this tap gives 单条循环, and two
            // more taps give 全部循环.
            TapBy("章节循环", 1);
            Assert.Contains("播放模式：单条循环", Texts());
            TapBy("单条循环", 1);
            TapBy("单条播放", 1);
            Assert.Contains("播放模式：全部循环", Texts());
            // The chosen mode is written to the user JSON, and it is still shown after the arrow
            // moves below.
            Assert.Equal((int)LoopType.ALL, FileSystemForUserInfo.ReadJsonForLoopType(CommonFileNameConst.JSON_PATH_USER));

            // "media end" reports that the audio has finished; in the all-loop mode the app moves
            // on to the next section.
            Do("media end");    // all: the next section
            WaitFor(() => Texts().Contains("I read a book at school."));
            // btn_Arrow and btn_RedArrow move between sections in opposite directions: the first
            // goes on to My friend and the second returns.
            Tap("btn_Arrow");
            WaitFor(() => Texts().Contains("This is my friend. I like my friend."));
            Tap("btn_RedArrow");
            WaitFor(() => Texts().Contains("I read a book at school."));
            Assert.Contains("播放模式：全部循环", Texts());
        }

        [Fact]
        public void PictureBookTilesPlayTheirAudioOpenTheirVideoAndSpeakTheirText()
        {
            OpenSection("Animals Picture Book", " 1-1 Farm animals", "horse");
            // Each tile's tappable view comes before its label; cow has audio, duck only text to
            // speak, and horse a video.
            TapBy("cow", -1);
            Assert.Contains("play " + Base + "files/audio.mp3", Records());
            TapBy("duck", -1);
            Assert.Contains(Records(), r => r.StartsWith("speak ") && r.EndsWith(": duck"));
            TapBy("horse", -1);
            WaitFor(() => AndroidHost.TopActivity is ShowVideoController);
            Assert.Contains("video " + Base + "files/video.mp4", Records());
        }

        [Fact]
        public void WebSectionLoadsItsPageWithCodeKindAndUserAndAnswersTheBridge()
        {
            OpenSection("Short Stories (Web)", " 1-1 The station", "详细信息");
            // userid is empty because no user has signed in after the data folder was cleared.
            Assert.Contains("load " + Base + "page/showDetailForWebPage?code=1569780141036144001001&kubun=2&userid=", Records());
            // Deleting the history file shows that the setrireki link below writes it again.
            File.Delete(BookRireki);
            int web = Host.Views().FindIndex(v => v is Android.Webkit.WebView) + 1;
            Do("link " + web + " app://action_connect?setmethod=CallSetMethodByJs=setrireki__156__9780141036144");
            Assert.Equal("9780141036144", FileSystemForBookRireki.ReadJsonForRireki(BookRireki).Rireki[0].bookCd);
            Do("link " + web + " app://action_connect?setmethod=CallSetMethodByJs=setloop__4");
            Do("link " + web + " app://action_connect?getmethod=CallGetMethodByJs=loop");
            // A get request is answered by running script in the page with the value stored by the
            // setloop link.
            Assert.Contains("script javascript:WEB_COMMON.doLinkPageByApp('CallGetMethodByJs','4');", Records());
        }

        [Fact]
        public void DownloadsLandInTheDataFolderAndASecondTapDeletesThem()
        {
            OpenSection("English Reader 1", " 1-1 Good morning", "Good morning, Tom! Good morning, Lily!");
            // Downloads land under the data folder, in a folder named by ISBN and a file named by
            // the section's yqrCd.
            string audio = Path.Combine(Personal, "9784062748681", Reader11 + ".mp3");
            Tap("icon_download");
            WaitFor(() => ViewWith("icon_download_complete") > 0);
            // The downloaded bytes must match the server's own files/audio.mp3, which sits beside
            // the default data.json.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(DSBServer.Server.DefaultDataPath), "files", "audio.mp3")), File.ReadAllBytes(audio));
            Tap("icon_audio");
            // Once downloaded, the audio plays from the local path instead of the server URL.
            Assert.Contains("play " + audio, Records());
            Tap("icon_download_complete");
            // Deleting asks for confirmation; "OK" confirms it.
            Tap("OK");
            Assert.False(File.Exists(audio));

            Do("back");
            WaitFor(() => AndroidHost.TopActivity is ShowDetailListViewController);
            Tap("cloud_icon_off");
            WaitFor(() => ViewWith("cloud_icon_on") > 0);
            // The bulk download of the whole book leaves three files in the book's folder.
            Assert.Equal(3, Directory.GetFiles(Path.Combine(Personal, "9784062748681")).Length);
            Tap("cloud_icon_on");
            Tap("OK");
            Assert.False(Directory.Exists(Path.Combine(Personal, "9784062748681")));
        }

        [Fact]
        public void BookWithoutMediaOffersNoBulkDownload()
        {
            OpenBook("Short Stories (Web)");
            // Without this wait, a missing cloud icon could mean only that the list had not loaded
            // yet.
            WaitFor(() => Texts().Contains(" 1-1 The station"));   // the page's answers are in
            Assert.Equal(0, ViewWith("cloud_icon_off"));
        }

        [Fact]
        public void LikeCountsUpOnTheServerAndOnTheScreen()
        {
            OpenBook("English Reader 1");
            // The like button comes after the count label "12"; the server keeps the count as a
            // string.
            TapBy("12", 1);
            WaitFor(() => Texts().Contains("13"));
            Assert.Equal("13", Data.books.First(b => b.bookCd == "9784062748681").saleKiniiriKount);
        }

        [Fact]
        public void BuyListsTheBooksShopsAndOpensTheTappedOne()
        {
            OpenBook("English Reader 1");
            TapBy("购买", 1);
            Assert.Contains("Book Shop A", Texts());
            Tap("Book Shop B");
            // Choosing a shop opens its URL outside the app and closes the list.
            Assert.Contains("open URL https://shop-b.example/book/9784062748681", Records());
            Assert.DoesNotContain("Book Shop A", Texts());
        }

        // a loopback port that takes a download's connection and never answers: the download runs until it is cancelled
        static TcpListener Stall()
        {
            // The listener is started but never accepts, so a client connects through the backlog
            // and then waits for an answer that never comes.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            return l;
        }

        static string Url(TcpListener l, string name) => "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/" + name;

        static bool Shows(string image) => ViewWith(image) > 0;

        [Fact]
        public void AMissingOrMalformedCoverIsTriedTwiceAndTheShopStillShows()
        {
            var log = new StringWriter();
            // The server writes a "GET /… 404" line for every failed file request; the log is
            // reset to null in finally so later tests do not write into this writer.
            Fixture.Server.Log = log;
            try
            {
                // The first book's cover is a full URL to a file the server lacks; the second's is
                // a bare name that is not a URL.
                Data.books[0].bookPic = Base + "files/nocover.png";
                Data.books[1].bookPic = "nocover.png";
                Start();
                Tap("书城");
                WaitFor(() => Texts().Contains("Animals Picture Book"));
                // Gives the retries time to happen before they are counted.
                System.Threading.Thread.Sleep(1000);
                int shown = Texts().Count(t => t == "English Reader 1");    // each cover's view
                int tries;
                // Server.Say writes under lock (log) from pool threads, so reading under the same
                // lock sees whole lines.
                lock (log) tries = log.ToString().Split('\n').Count(l => l.Contains("GET /files/nocover.png 404"));
                // Only the full URL can reach the server, and at most two tries per shown cover
                // view are allowed.
                Assert.InRange(tries, 1, 2 * shown);
            }
            finally { Fixture.Server.Log = null; }
        }

        [Fact]
        public void ASectionWhoseBookIsGoneFromTheServerGoesBack()
        {
            OpenSection("English Reader 1", " 1-1 Good morning", "Good morning, Tom! Good morning, Lily!");
            // The book goes from the server's data after the section has opened, so the next
            // arrow's request finds no book.
            Data.books.RemoveAll(b => b.bookCd == "9784062748681");
            Tap("btn_Arrow");
            WaitFor(() => AndroidHost.TopActivity is ShowDetailListViewController);
        }

        [Fact]
        public void AnImageThatCannotBeLoadedIsSkippedAndTheTextsAfterItShow()
        {
            // The first item's image is missing, and the second item is text that has to appear
            // anyway.
            Data.items[0].content = Base + "files/missing.png";
            Data.items[1].content = "Tom meets Lily in the morning.";
            OpenSection("English Reader 1", " 1-1 Good morning", "Good morning, Tom! Good morning, Lily!");
            WaitFor(() => Texts().Contains("Tom meets Lily in the morning."));
        }

        [Fact]
        public void APictureSectionWhoseBookIsGoneFromTheServerGoesBack()
        {
            var next = Data.details.Single(d => d.bookCd == "9787544253994");
            // A second section is added, copying the codes of the existing one, so the arrow has a
            // section to go to.
            Data.details.Add(new DetailInfoEntity { countryCd = next.countryCd, bookCd = next.bookCd, sectionBang = "1", snBang = "2", snTitle = "1-2 More animals", bookViewKbn = "1" });
            OpenSection("Animals Picture Book", " 1-1 Farm animals", "horse");
            Data.books.RemoveAll(b => b.bookCd == "9787544253994");
            Tap("btn_Arrow");
            WaitFor(() => AndroidHost.TopActivity is ShowDetailListViewController);
        }

        [Fact]
        public void APictureSectionShowsAllItsItemsWhenAPictureIsMissing()
        {
            // An empty content leaves one picture tile without an image; every tile must still be
            // built without an exception record.
            Data.items.Single(i => i.title == "pig").content = "";
            OpenSection("Animals Picture Book", " 1-1 Farm animals", "horse");
            Assert.DoesNotContain(Records(), r => r.StartsWith("exception"));
        }

        [Fact]
        public void SectionsShowWhenTheirItemListFails()
        {
            // A null entry in the item list makes the server's item list call fail.
            Data.items.Add(null);    // the server fails the item list
            Start();
            Tap("scanBtn");
            Do("photo " + Picture("9787544253994"));
            // The section title shows twice once the page is up, even though its items failed.
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Count(t => t == "1-1 Farm animals") == 2);
            // last picks the error box's OK over any other OK on the page.
            Tap("OK", true);    // the network error box
            Do("back");
            WaitFor(() => AndroidHost.TopActivity is StartViewController);
            Tap("scanBtn");
            // A second book opens normally after the failure.
            Do("photo " + Picture("9784062748681"));
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("Good morning, Tom! Good morning, Lily!"));
            Assert.DoesNotContain(Records(), r => r.StartsWith("exception"));
        }

        [Fact]
        public void AScannedCodeOfNoBookGoesBackToStart()
        {
            Start();
            Tap("scanBtn");
            // An ISBN that no book in the data has.
            Do("photo " + Picture("9780000000002"));
            WaitFor(() => AndroidHost.TopActivity is StartViewController);
        }

        [Fact]
        public void ASecondTapDuringTheFirstEntrysDownloadStopsIt()
        {
            var stall = Stall();
            try
            {
                // Only the cow's audio points to the stalled port, so the bulk download hangs on
                // that entry.
                Data.items.Single(i => i.title == "cow").audioPath = Url(stall, "files/cow.mp3");
                OpenBook("Animals Picture Book");
                WaitFor(() => Shows("cloud_icon_off"));
                Tap("cloud_icon_off");
                // cloud_icon_on1 is the image shown while the download is running.
                WaitFor(() => Shows("cloud_icon_on1"));
                Tap("cloud_icon_on1");
                WaitFor(() => Shows("cloud_icon_off"));
                // Stopping removes the partly filled book folder.
                Assert.False(Directory.Exists(Path.Combine(Personal, "9787544253994")));
            }
            finally { stall.Stop(); }
        }

        [Fact]
        public void PictureListDownloadATapDuringADownloadStopsIt()
        {
            var stall = Stall();
            try
            {
                Data.items.Single(i => i.title == "cow").audioPath = Url(stall, "files/cow.mp3");
                OpenSection("Animals Picture Book", " 1-1 Farm animals", "horse");
                // The first "download" on screen is the item list's.
                Tap("download");
                WaitFor(() => Shows("download_on"));
                // The stalled cow audio keeps the list's download running while this tap is made.
                Tap("download_on");    // the first item is still loading
                WaitFor(() => !Shows("download_on") && Shows("download"));
            }
            finally { stall.Stop(); }
        }

        [Fact]
        public void PictureListDownloadTappedDuringTheSectionsDownloadStopsThatOne()
        {
            var stall = Stall();
            try
            {
                // Here only the section's own file stalls.
                Data.details.Single(d => d.bookCd == "9787544253994").audioPath = Url(stall, "files/farm.mp3");
                OpenSection("Animals Picture Book", " 1-1 Farm animals", "horse");
                // last picks the section's download button, the later of the two.
                Tap("download", true);     // the section's file
                WaitFor(() => Shows("download_on"));
                Tap("download");           // the list's
                // Neither a running nor a finished download may be shown after the list's tap
                // stops the section's.
                WaitFor(() => !Shows("download_on") && !Shows("download_ok"));
                Assert.DoesNotContain(Records(), r => r.StartsWith("exception"));
            }
            finally { stall.Stop(); }
        }

        [Fact]
        public void SectionDownloadTappedDuringThePictureListsDownloadStopsThatOne()
        {
            TcpListener list = Stall(), section = Stall();
            try
            {
                // The list's first file downloads normally, and its second hangs on this port.
                Data.items.Single(i => i.title == "horse").audioPath = Url(list, "files/horse.mp3");   // the list's second file
                Data.details.Single(d => d.bookCd == "9787544253994").audioPath = Url(section, "files/farm.mp3");
                OpenSection("Animals Picture Book", " 1-1 Farm animals", "horse");
                Tap("download");           // the list's
                // Waits until the first item's file is on disk, so the list's download is known to
                // be under way before the section's tap.
                WaitFor(() => File.Exists(Path.Combine(Personal, "9787544253994", "1569787544253994001001", "1569787544253994001001001.mp3")));
                Tap("download", true);     // the section's file
                list.Stop();
                WaitFor(() => !Shows("download_on"));
                Assert.DoesNotContain(Records(), r => r.StartsWith("exception"));
            }
            finally { list.Stop(); section.Stop(); }
        }

        [Fact]
        public void SavingAPhotoTwiceKeepsTheSecond()
        {
            Android.Graphics.Bitmap Photo(int color)
            {
                var b = Android.Graphics.Bitmap.CreateBitmap(4, 4, Android.Graphics.Bitmap.Config.Argb8888);
                // i % 4 and i / 4 walk all 16 pixels of the 4×4 picture.
                for (int i = 0; i < 16; i++) b.SetPixel(i % 4, i / 4, color);
                return b;
            }
            // The values are ARGB: opaque blue here, opaque red next; unchecked is needed because
            // both exceed int.MaxValue.
            CommonFileControl.SaveToPhotosAlbum(Photo(unchecked((int)0xFF0000FF)));
            CommonFileControl.SaveToPhotosAlbum(Photo(unchecked((int)0xFFFF0000)));
            var saved = Android.Graphics.BitmapFactory.DecodeFile(Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "DCIM", "DSB", "TEST.jpg"));
            // JPEG is lossy, so the check is a red channel above 200 instead of an exact colour;
            // red means the second save replaced the first.
            Assert.True(Android.Graphics.Color.GetRedComponent(saved.GetPixel(0, 0)) > 200);
        }

        [Fact]
        public void HistoryListsNewestFirstReopensAndDeletesAfterASwipe()
        {
            Start();
            Tap("scanBtn");
            Do("photo " + Picture("9784062748681"));
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("Good morning, Tom! Good morning, Lily!"));
            Do("back");
            Tap("scanBtn");
            Do("photo " + Picture("9787544253994"));
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("horse"));
            Do("back");

            Tap("rirekiBtn");
            WaitFor(() => AndroidHost.TopActivity is ShowSetController && Texts().Contains(" (1-1)English Reader 1"));
            var rows = Texts().Where(t => t.StartsWith(" (")).ToList();
            // Rows start with " (", and the book scanned last is listed first.
            Assert.Equal(new[] { " (1-1)Animals Picture Book", " (1-1)English Reader 1" }, rows);

            TapBy(" 1-1 Good morning", 1);
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController && Texts().Contains("Good morning, Tom! Good morning, Lily!"));
            Do("back");
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);

            // +2 is the 1-based number of the view just after the label: +1 for 1-based numbering
            // and +1 for the next view.
            int row = Host.Views().FindIndex(v => (v as TextView)?.Text == " 1-1 Farm animals") + 2;
            // The first three events drag the row 400 px to the left; the next three press and
            // release near its right edge, moving 1 px.
            foreach (string t in new[] { "down 900 100", "move 500 100", "up 500 100", "down 1000 100", "move 1001 100", "up 1001 100" })
                Do("touch " + row + " " + t);
            Assert.DoesNotContain(" (1-1)Animals Picture Book", Texts());
            // ?. and == true keep the wait polling while a read gives null; only the English
            // Reader's entry may remain.
            WaitFor(() => FileSystemForRireki.ReadJsonForRireki(Rireki)?.Rireki.Select(r => r.yqrCd).SequenceEqual(new[] { Reader11 }) == true);

            row = Host.Views().FindIndex(v => (v as TextView)?.Text == " 1-1 Good morning") + 2; // a quick tap: no move between press and release
            // Press and release at the same point, with no move between them, counts as a tap and
            // opens the section.
            Do("touch " + row + " down 300 100");
            Do("touch " + row + " up 300 100");
            WaitFor(() => AndroidHost.TopActivity is ShowDetailViewController);
        }
    }
}
