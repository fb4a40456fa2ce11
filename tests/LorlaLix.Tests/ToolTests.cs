/*
 * Exercises the tools through the host: the dictionary with its type list, search, speech and
 * history, the translator, the recite lessons and the Home tab's recent tools. Besides screen
 * texts, the tests check the host's Records of speech and playback and the JSON files the tools
 * store under CommonFileNameConst paths. Group, Search and Tools tap a recite group, send a search
 * to the first text field and list the tool icons on Home.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using FileSystem;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>The tools: dictionary, translator, recite, Home quick-launch.</summary>
    public class ToolTests : AppTest
    {
        public ToolTests(AppFixture fixture) : base(fixture) { }

        /// <summary>
        /// Taps the MyButton whose objData is the recite group with this title.
        /// </summary>
        static void Group(string title) =>
            TapWhere(v => (v as MyButton)?.objData is ReciteGrpEntity g && g.title == title);

        static void Search(string word)
        {
            // The same field number goes to "type" and then "enter", so the word is typed and then
            // submitted.
            int field = Index(v => v is EditText);
            Host.Execute("type " + field + " " + word);
            Host.Execute("enter " + field);
        }

        /// <summary>
        /// Views described with an image whose name starts with "to", leaving out toolbar images.
        /// </summary>
        static List<string> Tools() => Host.Views().Select(Host.Describe).Where(d => d.Contains("img=to") && !d.Contains("img=toolbar")).ToList();

        [Fact]
        public void DictionaryListFromServerSearchSpeakMicrophoneHistory()
        {
            Start();
            Tap("toDic");
            WaitFor(() => Texts().Contains("Chinese-English"));
            // The server's whole type list is stored in the file.
            Assert.Equal(Data.dicTypes.Count, FileSystemForDicType.ReadJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE).Types.Count);
            Press("Chinese-English");
            Press("English-Chinese");
            // Choosing from the list stores the new type as the dictionary's type.
            Assert.Equal(840156, FileSystemForDicType.ReadJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE).typeForDic);

            Search("book");
            WaitFor(() => Texts().Contains("书；书本"));
            // After the phonetic, the entry lists each part of speech followed by its meaning.
            Assert.Equal(new[] { "[bʊk]", "n.", "书；书本", "v.", "预订" }, Texts().SkipWhile(t => t != "[bʊk]").Take(5));
            Assert.Contains("我读一本书。", Texts());
            Tap("xiaoyin");
            Assert.Contains("speak en_US: book", Records());

            int mic = Index(v => Host.Describe(v).Contains("img=microphone"));
            // Holding the microphone down while the host says a word searches that word.
            Host.Execute("touch " + mic + " down 1 1");
            Host.Execute("say friend");
            Host.Execute("touch " + mic + " up 1 1");
            WaitFor(() => Texts().Contains("朋友"));

            Tap("iconjilu");
            Press("book");
            WaitFor(() => Texts().Contains("书；书本"));
            // The history keeps both searches, book before friend, and tapping a history entry
            // searches it again.
            Assert.Equal(new[] { "book", "friend" }, FileSystemForDicRireki.ReadJsonForDicRireki(CommonFileNameConst.JSON_PATH_DICRIREKI).Rireki.Select(r => r.searchWord));

            // An empty search leaves the last result on screen.
            Search("");
            Assert.Contains("书；书本", Texts());
            Search("xyz");
            WaitFor(() => Texts().Contains(L("LANG_SET_HTML_DIC_NODATA")));
        }

        [Fact]
        public void DictionaryListFromFileDropsShortTypesMostUsedFirstAndKeepsTheChoice()
        {
            // Four types are stored with their use counts, and English-Japanese is made the
            // current one. With the server's list cleared, the screen must take its list from this
            // file.
            foreach (var (type, name, count) in new[] { (840156, "English-Chinese", 1), (156840, "Chinese-English", 7), (3, "voice", 99), (840392, "English-Japanese", 4) })
                FileSystemForDicType.WriteJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE, new DictionaryTypeEntity { dicType = type, kbnMei = name, usedCount = count });
            FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, 840392, true);
            Data.dicTypes.Clear();
            Start();
            Tap("toDic");
            WaitFor(() => Texts().Contains("English-Japanese"));
            Press("English-Japanese");
            // After the current type the list runs by usedCount, 7, 4, 1, and the type numbered 3
            // is not listed.
            Assert.Equal(new[] { "Chinese-English", "English-Japanese", "English-Chinese" }, Texts().Skip(Texts().IndexOf("English-Japanese") + 1));
        }

        [Fact]
        public void WithoutADictionaryTypeTheScreensOpenAndFindNothing()
        {
            File.WriteAllText(CommonFileNameConst.JSON_PATH_DICTYPE, "{\"typeForDic\":0,\"typeForTrans\":0}"); // a stored file without a type list
            Data.dicTypes.Clear();
            Start();
            Tap("toDic");
            Search("book");
            // With no type, the search shows the no-data text, and the translator below shows its
            // none status.
            WaitFor(() => Texts().Contains(L("LANG_SET_HTML_DIC_NODATA")));
            Host.Execute("back");
            Tap("toTrans");
            Host.Execute("type " + Index(v => v is EditText) + " 我喜欢苹果");
            Tap("FaYi");
            WaitFor(() => Texts().Contains(L("LANG_SET_TRANS_STATUS_NONE")));
        }

        [Theory]
        [InlineData("toDic")]
        [InlineData("toTrans")]
        public void TypesStoredMeanwhileByTheOtherScreenLeaveTheScreenRunning(string tool)
        {
            Start();
            var held = new ManualResetEventSlim();
            var answer = new ManualResetEventSlim();
            new Thread(() => { lock (Data) { held.Set(); answer.Wait(15000); } }).Start(); // the server slow to answer
            // Waiting until the lock is held makes sure the tool's request to the server is still
            // unanswered while the types are written.
            held.Wait();
            Tap(tool);
            foreach (var type in Data.dicTypes) // meanwhile the other screen stores the types, so none is new here
                FileSystemForDicType.WriteJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE, type);
            // The server answers only after the types are in the file, so the screen finds them
            // already stored and must not fail.
            answer.Set();
            Host.Settle(1000);
            Assert.DoesNotContain(Records(), r => r.StartsWith("exception"));
        }

        [Fact]
        public void TranslatorTranslatesBothWaysRemembersPairAndAutoReadAndShowsNone()
        {
            Start();
            Tap("toTrans");
            WaitFor(() => Texts().Contains("Chinese-English"));
            int field = Index(v => v is EditText);
            Host.Execute("type " + field + " 我喜欢苹果");
            Tap("FaYi");
            // With auto-read on, the translation is spoken as soon as it arrives.
            WaitFor(() => Records().Any(r => r.StartsWith("speak en_US: ")));
            Assert.Equal("I like apple", Host.Views().OfType<MyTextView>().Single().Text);
            Assert.Equal("speak en_US: I like apple", Records().Last());

            // The switch turns auto-read off, and the file stores that.
            TapWhere(v => v is Switch);
            Assert.False(FileSystemForUserInfo.ReadJsonForIsAutoRead(CommonFileNameConst.JSON_PATH_USER));
            // FindLastIndex counts from 0, and the +1 gives the host's 1-based number for the last
            // LuYinNoBg view.
            int right = Host.Views().FindLastIndex(v => Host.Describe(v).Contains("img=LuYinNoBg")) + 1;
            Host.Execute("touch " + right + " down 1 1");
            Host.Execute("touch " + right + " up 1 1");
            Host.Execute("say good morning");
            WaitFor(() => Texts().Contains("早上好"));
            // With auto-read off, the spoken input is translated but not read aloud.
            Assert.DoesNotContain("speak zh_CN: 早上好", Records());

            Press("Chinese-English");
            Press("English-Chinese");
            Assert.Equal(840156, FileSystemForDicType.ReadJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE).typeForTrans);
            // The last text and its translation stay on screen after the pair changes.
            WaitFor(() => Texts().Contains("good morning") && Texts().Contains("早上好"));
            Tap("DuYin");
            // DuYin reads the Chinese side in the zh_CN voice.
            Assert.Equal("speak zh_CN: 早上好", Records().Last());

            Host.Execute("type " + field + " ");
            Tap("FaYi");
            // A blank input gives the none status.
            WaitFor(() => Texts().Contains(L("LANG_SET_TRANS_STATUS_NONE")));
        }

        [Fact]
        public void ReciteMarksWordsResumesPerModeAndRefreshesTheOverview()
        {
            Start();
            Tap(L("LANG_TOOLBAR_OTHER"));
            Press(L("LANG_OTHER_RECITE"));
            WaitFor(() => Texts().Contains("Fruits") && Texts().Contains("Greetings"));
            Group("Greetings");
            // The group overview shows the word count and progress: 2 words, nothing done yet.
            WaitFor(() => Texts().Contains(string.Format(L("LANG_RECITE_STS_INFO"), 2, 0, 0)));
            // The +2 picks the view just after the last change_other10 image in the host's 1-based
            // numbering.
            Host.Execute("tap " + (Host.Views().FindLastIndex(v => Host.Describe(v).Contains("img=change_other10")) + 2));
            WaitFor(() => Texts().Contains("Fruits"));
            Group("Fruits");
            WaitFor(() => Texts().Contains(string.Format(L("LANG_RECITE_STS_INFO"), 3, 0, 0)));
            // The chosen group is stored as the one to resume.
            Assert.Equal("R001", FileSystemForReciteRireki.GetReciteGrpCd(CommonFileNameConst.JSON_PATH_RECITE_RIREKI));

            Press(L("LANG_RECITE_JUN"));
            WaitFor(() => Texts().Contains("apple"));
            Tap("speech");
            // Apple plays its audio file, while orange below is spoken in the en_US voice.
            Assert.Contains(Records(), r => r.StartsWith("play ") && r.EndsWith("/files/audio.mp3"));
            Tap(L("LANG_TITLE_DETAIL_RECITE_ZUMI"));
            WaitFor(() => Texts().Contains("banana"));
            Tap(L("LANG_TITLE_DETAIL_RECITE_NAMA"));
            WaitFor(() => Texts().Contains("orange"));
            Tap("speech");
            Assert.Equal("speak en_US: orange", Records().Last());
            var words = FileSystemForReciteRireki.GetReciteDetailInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, "R001");
            // The done tap on apple stored "1", the other button on banana stored "2", and orange,
            // unmarked, kept "0".
            Assert.Equal(new[] { "1", "2", "0" }, words.Select(w => w.reciteKbn));

            Host.Execute("back");
            // One of three words at "1" gives 1·100/3 = 33 as the percentage.
            WaitFor(() => Texts().Contains(string.Format(L("LANG_RECITE_STS_INFO"), 3, 1, 33)));
            // Each mode resumes where it stopped: the unfinished list at banana, the sequential
            // one at orange.
            Press(L("LANG_RECITE_UNFINISH"));
            WaitFor(() => Texts().Contains("banana"));
            Host.Execute("back");
            Press(L("LANG_RECITE_JUN"));
            WaitFor(() => Texts().Contains("orange"));

            // progress list: apple's status icon from done to not yet
            Press(L("LANG_TITLE_DETAIL_RECITE_WORD_LIST"));
            WaitFor(() => Texts().Contains("苹果<br>n. apple"));
            TapWhere(v => (v as MyButton)?.objData is ReciteDetailEntity d && d.word == "apple" && Host.Describe(v).Contains("img=zumi"));
            // The done icon turns apple back to "2", the value banana got.
            WaitFor(() => FileSystemForReciteRireki.GetReciteDetailInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, "R001")[0].reciteKbn == "2");
        }

        [Fact]
        public void HomeShowsTheLastThreeToolsAndAToolUsedFromOtherComesFirst()
        {
            Start();
            WaitFor(() => Tools().Count == 3);
            // Split('=')[1].Split(' ')[0] takes the image name, so "img=toDic …" gives "toDic";
            // the newest tool comes first.
            Assert.Equal(new[] { "toWorkbook", "toTrans", "toDic" }, Tools().Select(d => d.Split('=')[1].Split(' ')[0]));
            Tap(L("LANG_TOOLBAR_OTHER"));
            Press(L("LANG_OTHER_RECITE"));
            WaitFor(() => AndroidHost.TopActivity is ShowSetController);
            Host.Execute("back");
            Tap(L("LANG_TOOLBAR_HOME"));
            // Recite used from Other comes first as toOpus and pushes toDic out of the three.
            Assert.Equal(new[] { "toOpus", "toWorkbook", "toTrans" }, Tools().Select(d => d.Split('=')[1].Split(' ')[0]));
            Tap(L("LANG_TOOLBAR_BOOKSHOP"));
            Tap(L("LANG_TOOLBAR_HOME"));
            // Only using a tool reorders the list; switching tabs does not.
            Assert.Equal(new[] { "toOpus", "toWorkbook", "toTrans" }, Tools().Select(d => d.Split('=')[1].Split(' ')[0]));
            Tap("toOpus");
            // The toOpus icon opens the recite groups.
            WaitFor(() => Texts().Contains("Fruits"));
        }
    }
}
