/*
 * UI tests for the homework screens, run through the host's tap, type, touch and link commands
 * against the fake server data in Data and checked against the homework JSON file on disk.
 * OpenType walks Home, then the book, then the type, and waits for the detail controller, so each
 * type test starts on its detail page. Offline points the service URL at a refused local port, and
 * Dispose restores the fixture server's URL after each test. Some tests remove or expect server
 * data to be unreachable so that the screens must fall back on the stored file or show the network
 * message.
 */
using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Webkit;
using CommonTool;
using FileSystem;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>Homework: the menu (to_hwk) and the four types A1, A2, A4, B1 (to_hwk_detail).</summary>
    public class HomeworkTests : AppTest, IDisposable
    {
        public HomeworkTests(AppFixture fixture) : base(fixture) { }

        /// <summary>
        /// Runs after every test, so a test that went offline cannot leave the next one without a
        /// server.
        /// </summary>
        public void Dispose() => Environment.SetEnvironmentVariable("DSB_SERVER_URL", Fixture.Server.BaseUrl);

        // the web services out of reach (a refused port) until the test ends
        static void Offline() => Environment.SetEnvironmentVariable("DSB_SERVER_URL", "http://127.0.0.1:1/");

        /// <summary>
        /// The real homework file path the app uses, so the tests read exactly what the screens
        /// wrote.
        /// </summary>
        static string HwkFile => CommonFileNameConst.JSON_PATH_HOMEWORK;
        const string BookCd = "9784062748681";
        /// <summary>
        /// Single throws unless exactly one book in the fake data has this code, so a mismatch
        /// fails early.
        /// </summary>
        string BookMei => Data.books.Single(b => b.bookCd == BookCd).bookMei;
        string KbnMei(string kbn) => Data.hwkTypes.Single(t => t.homeworkKbn == kbn).kbnMei;

        /// <summary>
        /// A substring match on the host's view description, so a name also matches longer image
        /// names that begin with it.
        /// </summary>
        static bool Shows(string img) => Host.Views().Any(v => Host.Describe(v).Contains("img=" + img));

        /// <summary>Home "homework" (no book chosen yet) → the book → the type's page.</summary>
        void OpenType(string kbn, bool offline = false)
        {
            // Each wait is needed because the lists are filled from the server after the tap
            // returns.
            Start();
            WaitFor(() => Shows("toWorkbook"));
            Tap("toWorkbook");
            WaitFor(() => Texts().Contains(BookMei));
            Tap(BookMei);
            WaitFor(() => Texts().Contains(KbnMei(kbn)));
            // Going offline only here lets the book and type lists load while the detail page's
            // own requests fail.
            if (offline) Offline();
            Tap(KbnMei(kbn));
            WaitFor(() => AndroidHost.TopActivity is ShowHwkDetailController);
        }

        [Fact]
        public void MenuListsBooksThenTypesStoresTheBookAndOpensFromOtherAndABook()
        {
            Start();
            WaitFor(() => Shows("toWorkbook"));
            Tap("toWorkbook");
            WaitFor(() => AndroidHost.TopActivity is ShowHwkController && Texts().Contains(BookMei));
            // No book is stored before one is picked, so the Other tab route below depends on the
            // tap that follows.
            Assert.Null(FileSystemForHomework.ReadJsonForHwkBookInfo(HwkFile));
            Tap(BookMei);
            var kinds = Data.hwkTypes.Where(t => t.bookCd == BookCd).Select(t => t.kbnMei).ToList();
            WaitFor(() => Texts().Contains(kinds[0]));
            // Skip(1) leaves out the first text; the rest must be the book name followed by its
            // types in the fake data's order.
            Assert.Equal(new[] { BookMei }.Concat(kinds), Texts().Skip(1));
            Assert.Equal(BookCd, FileSystemForHomework.ReadJsonForHwkBookInfo(HwkFile).bookCd);

            // Other tab: the stored book's types at once
            Host.Execute("back");
            Tap(L("LANG_TOOLBAR_OTHER"));
            var other = Host.Views();
            // FindIndex is zero-based while the host numbers views from 1, as the +1 in the canvas
            // test shows, so +2 taps the view right after the homework label.
            Host.Execute("tap " + (other.FindIndex(v => (v as MyLabel)?.Text == L("LANG_OTHER_HOMEWORK")) + 2));
            WaitFor(() => AndroidHost.TopActivity is ShowHwkController && Texts().Contains(kinds[0]));

            // a book's homework icon
            Host.Execute("back");
            Tap(L("LANG_TOOLBAR_BOOKSHOP"));
            WaitFor(() => Texts().Contains(BookMei));
            // Picks the image button whose payload is this book, since the bookshop shows several
            // books.
            TapWhere(v => (v as MyImageButton)?.objData is BookMastInfoEntity b && b.bookCd == BookCd);
            WaitFor(() => Shows("ico_memo_blue"));
            Tap("ico_memo_blue");
            WaitFor(() => AndroidHost.TopActivity is ShowHwkController && Texts().Contains(kinds[3]));
        }

        [Fact]
        public void A1_WrongShowsCrossRightShowsMarkAndMovesOnThenReopensFromTheFileAtThePosition()
        {
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_A_1);
            var qs = Data.hwkA.Where(q => q.homeworkKbn == "1").ToList();
            WaitFor(() => Texts().Contains(qs[0].title));
            // Any choice that is not the answer counts as wrong.
            Tap(qs[0].selItemList.First(s => s.selItem != qs[0].answer).selItem);
            Assert.True(Shows("hwk_hint_ng"));
            WaitFor(() => !Shows("hwk_hint_ng"));
            Assert.Contains(qs[0].title, Texts());

            Tap(qs[0].answer);
            Assert.True(Shows("hwk_hint_ok"));
            WaitFor(() => Texts().Contains(qs[1].title));
            // Answering correctly advances the stored position from 0 to 1.
            Assert.Equal(1, FileSystemForHomework.ReadJsonForHwkHwkInfo(HwkFile, BookCd, "1").position);
            Tap(L("LANG_HWKDETAIL_BTN_COMMENTARY"));
            Assert.Contains(qs[1].content, Texts());
            Tap("OK");

            // cached: the server's questions are no longer asked for
            Data.hwkA.RemoveAll(q => q.homeworkKbn == "1");
            // Leaving and re-entering the type reloads the page; with the server's questions gone,
            // it can only show them from the file.
            Host.Execute("back");
            Tap(KbnMei("1"));
            WaitFor(() => AndroidHost.TopActivity is ShowHwkDetailController && Texts().Contains(qs[1].title));
            // From the stored position 1, Next is expected to show the first question again and to
            // store position 0.
            Tap(L("LANG_HWKDETAIL_BTN_NEXT"));
            Assert.Contains(qs[0].title, Texts());
            Assert.Equal(0, FileSystemForHomework.ReadJsonForHwkHwkInfo(HwkFile, BookCd, "1").position);
        }

        [Fact]
        public void A1_TwoAnswersWithinTheResultsTwoSecondsLeaveNoResultOpen()
        {
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_A_1);
            var q = Data.hwkA.First(x => x.homeworkKbn == "1");
            WaitFor(() => Texts().Contains(q.title));
            string wrong = q.selItemList.First(s => s.selItem != q.answer).selItem;
            Tap(wrong);
            Tap(wrong);
            WaitFor(() => !Shows("hwk_hint_ng"));
        }

        [Fact]
        public void A2_StrokesDrawOnTheCanvasAndTheCheckShowsTheCross()
        {
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_A_2);
            var qs = Data.hwkA.Where(q => q.homeworkKbn == "2").ToList();
            WaitFor(() => Texts().Contains(qs[0].title));
            // FindIndex is zero-based and the host's touch command counts from 1.
            int n = Host.Views().FindIndex(v => v is FingerPaintCanvasView) + 1;
            foreach (var step in new[] { "down 20 20", "move 60 20", "up 60 60" })
                Host.Execute("touch " + n + " " + step);
            var canvas = Host.Views().OfType<FingerPaintCanvasView>().Single();
            // (40,20) lies on the first segment, from (20,20) to (60,20), so it is painted blue.
            Assert.Equal(Color.Blue.ToArgb(), canvas.image.GetPixel(40, 20));
            // (40,40) lies on neither segment (the second runs at x = 60), so it keeps the zero,
            // transparent value.
            Assert.Equal(0, canvas.image.GetPixel(40, 40));

            // the answer is never read from the strokes (result stays empty): the check always crosses
            Tap("to detail");
            Assert.True(Shows("hwkdetail_no"));
            WaitFor(() => !Shows("hwkdetail_no"));
            Tap(L("LANG_HWKDETAIL_BTN_NEXT"));
            Assert.Contains(qs[1].title, Texts());
            Assert.Equal(1, FileSystemForHomework.ReadJsonForHwkHwkInfo(HwkFile, BookCd, "2").position);
        }

        [Fact]
        public void A2_CheckWhenTheQuestionsCouldNotBeHadShowsTheCross()
        {
            // The question request fails, so the page shows the network message and has no
            // questions to check.
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_A_2, offline: true);
            WaitFor(() => Texts().Contains(L("LANG_MSG_NETSTATE")));
            Tap("to detail");
            Assert.True(Shows("hwkdetail_no"));
        }

        [Fact]
        public void A4_WebPageHasCodeKubunAndUserAndATypeWithoutPageOpensTheSidePage()
        {
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_A_4);
            // The expected URL adds the book code, kubun 5 and the current user ID to the
            // configured homework page URL.
            string url = Common.PageIsWebInfo.showDetailForHwk.url + "?code=" + BookCd + "&kubun=5&userid=" + Common.UserId;
            Assert.Equal(url, Host.Views().OfType<WebView>().Single().Url);
            Host.Execute("link 1 app://action_finish");
            WaitFor(() => AndroidHost.TopActivity is ShowHwkController);

            Host.Execute("back");
            // The stored book makes the types list appear straight away this time.
            Tap("toWorkbook");
            WaitFor(() => Texts().Contains(KbnMei(CommonConst.START_FOR_HOMEWORK_TYPE_A_3)));
            Tap(KbnMei(CommonConst.START_FOR_HOMEWORK_TYPE_A_3));
            WaitFor(() => AndroidHost.TopActivity is ShowHwkDetailController);
            Assert.Equal(Common.PageIsWebInfo.showDetailForWebPage.url, Host.Views().OfType<WebView>().Single().Url);
        }

        [Fact]
        public void B1_SettingsAreStoredAndTheReadCardIsTakenBeforeTheOpponentThenTheScore()
        {
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_B_1);
            // The page has started reading a card (speech or sound) before the settings are
            // opened.
            WaitFor(() => Records().Any(r => r.StartsWith("speak ") || r.StartsWith("play ")));
            Tap("b_btn_menu_g");
            WaitFor(() => Texts().Contains("Lesson 2"));
            Tap("Lesson 2");
            Tap(L("LANG_HWKDETAIL_BTN_LVL_EASY"));
            Tap(L("LANG_BTN_SUBMIT"));
            var setup = FileSystemForHomework.ReadJsonForSetupInfo(HwkFile, BookCd, "4");
            // Lesson 2 and the easy level are stored as section 2, a value of 5000 and auto sound
            // on.
            Assert.Equal((2, 5000, true), (setup.sectionBang, setup.facilityValue, setup.isAutoSound));

            // Lesson 2 only: two cards, the read one is spoken
            var cards = Data.hwkB.Single(s => s.homeworkKbn == "4" && s.sectionBang == 2).cards.Select(c => c.answer).ToList();
            // Only records after this point count, so the card spoken earlier for another lesson
            // is ignored.
            int before = Records().Count;
            WaitFor(() => Records().Skip(before).Any(r => r.StartsWith("speak ")));
            // The spoken card is the last word of the "speak" record.
            string read = Records().Skip(before).First(r => r.StartsWith("speak ")).Split(' ').Last();
            Assert.Contains(read, cards);
            // Tapping the card that was not read shows the wrong-card image first.
            Tap(cards.Single(c => c != read));
            Assert.True(Shows("before_hex"));
            WaitFor(() => !Shows("before_hex"));
            Tap(read);

            // the opponent takes the last card after 5 s: the score screen shows my card, the opponent keeps the other
            WaitFor(() => Texts().Contains(L("LANG_HWKDETAIL_RESULT_BAD")));
            Assert.Contains(L("LANG_HWKDETAIL_RESULT_CONTINUE"), Texts());
            // My card appears as a button and the opponent's as a label.
            Assert.Contains(Host.Views(), v => v is MyButton b && b.Text == read);
            Assert.Contains(Host.Views(), v => v is MyLabel l && l.Text == cards.Single(c => c != read));
        }

        [Fact]
        public void B1_SettingsOpenWhenTheSectionsCouldNotBeHad()
        {
            OpenType(CommonConst.START_FOR_HOMEWORK_TYPE_B_1);
            WaitFor(() => Records().Any(r => r.StartsWith("speak ") || r.StartsWith("play ")));
            Offline();
            Tap("b_btn_menu_g");
            WaitFor(() => Texts().Contains(L("LANG_MSG_NETSTATE")));
            Assert.Contains(L("LANG_DETAIL_VIEW_TTL_ALL"), Texts());
        }
    }
}
