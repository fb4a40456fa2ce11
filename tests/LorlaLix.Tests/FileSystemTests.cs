/*
 * Unit tests that pin down the rules of the JSON history and settings files by calling the static
 * FileSystem helpers directly and reading the results back. Each history test writes one more
 * entry than the class's default maximum, rewrites an existing key, and removes one key, then
 * checks the order and count that result. The other tests check partial writes: a write to one
 * part of a shared file (user info, dictionary types, recite groups, homework) must leave the
 * other parts intact. Each test works in a fresh temporary folder made by the constructor and
 * deleted by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileSystem;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>
    /// 002 FileSystem: 履歴ファイルの規則 (新しい順、同じキーは先頭へ、最大件数で切る、キーで削除)
    /// 各テストは自分の一時フォルダに書く
    /// </summary>
    public class FileSystemTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own folder, because xUnit creates one
        /// instance of the class per test and the files never collide.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "lorlalix_fs_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The folder must exist before the first write, so it is created in the constructor rather
        /// than left to the helpers.
        /// </summary>
        public FileSystemTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The recursive delete removes every file the test wrote, including the extensionless
        /// recite and homework files.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        private string PathOf(string name) { return Path.Combine(dir, name); }

        [Fact]
        public void ReadingHistoryIsNewestFirstMovesSameCodeToFrontCutsAtMaxAndRemovesByCode()
        {
            string path = PathOf("rireki_.json");
            // The loop uses <= and so writes MAX+1 distinct codes; the oldest, c0, must be cut off
            // by the maximum.
            for (int i = 0; i <= FileSystemForRireki.RIREKI_MAX_COUNT_DEFAULT; i++)
                FileSystemForRireki.WriteJsonForRireki(path, "", new BookRirekiEntity { yqrCd = "c" + i });
            // c5 is already stored, so it moves to the front and the count does not grow.
            FileSystemForRireki.WriteJsonForRireki(path, "", new BookRirekiEntity { yqrCd = "c5" });
            // The expected c50 as the second entry means the loop ended at 50, so the test takes
            // the default maximum to be 50; c49, the next newest, is removed here.
            FileSystemForRireki.RemoveJsonForRireki(path, "c49");

            var codes = FileSystemForRireki.ReadJsonForRireki(path).Rireki.Select(r => r.yqrCd).ToList();
            // Trace: after the loop the newest are c50, c49, c48; c5 moves to the front and c49 is
            // removed, leaving c5, c50, c48.
            Assert.Equal(new[] { "c5", "c50", "c48" }, codes.Take(3));
            // MAX+1 writes, cut to MAX, then one removal gives MAX-1; the rewrite of c5 adds
            // nothing.
            Assert.Equal(FileSystemForRireki.RIREKI_MAX_COUNT_DEFAULT - 1, codes.Count);
            Assert.DoesNotContain("c0", codes);
            Assert.Single(codes, "c5");

            // Lowering the stored maximum to 2 takes effect on the next write, which cuts the list
            // to two entries.
            FileSystemForRireki.ChgMaxCountForRireki(path, "", 2);
            FileSystemForRireki.WriteJsonForRireki(path, "", new BookRirekiEntity { yqrCd = "c51" });
            // c51 goes first and only c5, the previous head, survives the cut to 2.
            Assert.Equal(new[] { "c51", "c5" }, FileSystemForRireki.ReadJsonForRireki(path).Rireki.Select(r => r.yqrCd));
        }

        [Fact]
        public void BookHistoryIsKeyedByBookCodeAndCutAtItsMax()
        {
            string path = PathOf("book_rireki_.json");
            // Same pattern keyed by bookCd; the expected b19 after removing b20 implies a default
            // maximum of 20 here.
            for (int i = 0; i <= FileSystemForBookRireki.RIREKI_MAX_COUNT_DEFAULT; i++)
                FileSystemForBookRireki.WriteJsonForRireki(path, "", new BookMastInfoEntity { bookCd = "b" + i });
            FileSystemForBookRireki.WriteJsonForRireki(path, "", new BookMastInfoEntity { bookCd = "b3" });
            FileSystemForBookRireki.RemoveJsonForRireki(path, "b20");

            var codes = FileSystemForBookRireki.ReadJsonForRireki(path).Rireki.Select(r => r.bookCd).ToList();
            // b3 moves to the front, b20 (the newest from the loop) is removed, so b19 follows.
            Assert.Equal(new[] { "b3", "b19" }, codes.Take(2));
            Assert.Equal(FileSystemForBookRireki.RIREKI_MAX_COUNT_DEFAULT - 1, codes.Count);
            Assert.DoesNotContain("b0", codes);
        }

        [Fact]
        public void OnlineVideoHistoryIsKeyedByGroupSectionAndSerial()
        {
            string path = PathOf("onlinev_rireki_.json");
            // Every lesson shares the county and group, so only the section and serial numbers
            // vary between entries.
            Func<string, string, OnlinevDetailEntity> lesson = (sec, sn) =>
                new OnlinevDetailEntity { countyCd = "156", onlineGrpCd = "g1", sectionBang = sec, snBang = sn };
            for (int i = 0; i <= FileSystemForOnlinevRireki.RIREKI_MAX_COUNT_DEFAULT; i++)
                FileSystemForOnlinevRireki.WriteJsonForRireki(path, "", lesson("1", i.ToString()));
            FileSystemForOnlinevRireki.WriteJsonForRireki(path, "", lesson("1", "7"));
            // The section differs from the entry written just before, so this is a new entry
            // rather than a move; the list exceeds the maximum again and the oldest, 1-1, is cut.
            FileSystemForOnlinevRireki.WriteJsonForRireki(path, "", lesson("2", "7"));
            // Removal takes group, section and serial, so 1-20 goes while 2-7 and 1-7 stay.
            FileSystemForOnlinevRireki.RemoveJsonForRireki(path, "g1", "1", "20");

            var keys = FileSystemForOnlinevRireki.ReadJsonForRireki(path).Rireki.Select(r => r.sectionBang + "-" + r.snBang).ToList();
            // Trace: 1-7 is moved to the front, 2-7 is pushed in front of it, and 1-20 is removed,
            // so 1-19 comes third.
            Assert.Equal(new[] { "2-7", "1-7", "1-19" }, keys.Take(3));
            Assert.Equal(FileSystemForOnlinevRireki.RIREKI_MAX_COUNT_DEFAULT - 1, keys.Count);
        }

        [Fact]
        public void ToolsHistoryKeepsTheLastThreeToolTypes()
        {
            string path = PathOf("tools_rireki.json");
            // dic is written twice, so its second write moves it forward instead of adding a
            // duplicate.
            foreach (var type in new[] { "dic", "trans", "12", "dic", "recite" })
                FileSystemForToolsRireki.WriteJsonForRireki(path, new ToolsEntity { toolType = type, toolName = type });

            var types = FileSystemForToolsRireki.ReadJsonForRireki(path).Rireki.Select(r => r.toolType.ToString());
            // Trace for a maximum of three: [dic] → [trans, dic] → [12, trans, dic] → [dic, 12,
            // trans] → [recite, dic, 12], so trans is cut.
            Assert.Equal(new[] { "recite", "dic", "12" }, types);
        }

        [Fact]
        public void DictionaryHistoryMovesTheSameWordToFrontAndCutsAtMax()
        {
            string path = PathOf("dic_rireki.json");
            for (int i = 0; i <= FileSystemForDicRireki.RIREKI_MAX_COUNT_DEFAULT; i++)
                FileSystemForDicRireki.WriteJsonForDicRireki(path, new DicRirekiEntity { searchWord = "w" + i, dicType = 10 });
            // w9 is already stored with type 10; this rewrite carries type 11.
            FileSystemForDicRireki.WriteJsonForDicRireki(path, new DicRirekiEntity { searchWord = "w9", dicType = 11 });

            var words = FileSystemForDicRireki.ReadJsonForDicRireki(path).Rireki;
            Assert.Equal(FileSystemForDicRireki.RIREKI_MAX_COUNT_DEFAULT, words.Count);
            Assert.Equal("w9", words[0].searchWord);
            // The stored entry takes the new dicType, so the rewrite replaces the entry rather
            // than only moving it.
            Assert.Equal(11, words[0].dicType);
            Assert.Single(words, w => w.searchWord == "w9");
            Assert.DoesNotContain(words, w => w.searchWord == "w0");
        }

        [Fact]
        public void DictionaryTypeIsAddedToAStoredFileWithoutATypeList()
        {
            string path = PathOf("dic_type.json");
            // The file is seeded with typeForDic and no type list, so the write must create the
            // list and keep that field.
            File.WriteAllText(path, "{\"typeForDic\":3}");
            Assert.True(FileSystemForDicType.WriteJsonForDicType(path, new DictionaryTypeEntity { dicType = 10 }));
            Assert.Equal(10, FileSystemForDicType.ReadJsonForDicType(path).Types.Single().dicType);
            // The file is read again so the check sees what the write stored on disk, not an
            // object held by the test.
            Assert.Equal(3, FileSystemForDicType.ReadJsonForDicType(path).typeForDic);
        }

        [Fact]
        public void NotificationsAreDedupedByRequestIdAndUpdatedInPlace()
        {
            string path = PathOf("notification.json");
            // n1 is written twice, yet the list keeps one entry per requestId.
            foreach (var id in new[] { "n1", "n2", "n1" })
                FileSystemForNotification.WriteJsonForNotification(path, new NotificationEntity { requestId = id, title = id });
            FileSystemForNotification.UpdateFromNotification(path, new NotificationEntity { requestId = "n2", title = "n2", isRead = true });

            var list = FileSystemForNotification.ReadJsonForNotification(path).Rireki;
            // Index 1 is n2, so the update changed the matching entry and left the order as it
            // was.
            Assert.Equal(new[] { "n1", "n2" }, list.Select(n => n.requestId));
            Assert.True(list[1].isRead);
        }

        [Fact]
        public void UserInfoFileKeepsTheOtherFieldsWhenOneIsWritten()
        {
            string path = PathOf("userinfo.json");
            // Four different writers hit the same file; every value read back shows that each
            // write kept the fields set by the others.
            FileSystemForUserInfo.WriteJsonForLang(path, "Ja");
            FileSystemForUserInfo.WriteJsonForPrivacyPolicy(path, true);
            FileSystemForUserInfo.WriteJsonForUserInfo(path, new UserInfoEntity { userId = "u1", password = "p1" });
            FileSystemForUserInfo.WriteJsonForAllowNotification(path, false);

            Assert.Equal("Ja", FileSystemForUserInfo.ReadJsonForLang(path));
            Assert.True(FileSystemForUserInfo.ReadJsonForPrivacyPolicy(path));
            Assert.Equal("u1", FileSystemForUserInfo.ReadJsonForUserInfo(path).userId);
            Assert.False(FileSystemForUserInfo.ReadJsonForAllowNotification(path));
        }

        [Fact]
        public void ReciteWordsKeepTheirStatusWhenTheListIsRewritten()
        {
            string path = PathOf("recite_rireki");
            // A factory rather than one list, so each call gives new objects with status "0"; any
            // "1" read back must come from the file.
            Func<List<ReciteDetailEntity>> words = () => new List<ReciteDetailEntity>
            {
                new ReciteDetailEntity { countyCd = "156", onlineGrpCd = "r1", sectionBang = 1, word = "apple", reciteKbn = "0" },
                new ReciteDetailEntity { countyCd = "156", onlineGrpCd = "r1", sectionBang = 1, word = "book", reciteKbn = "0" },
            };
            var grp = new ReciteGrpEntity { countyCd = "156", onlineGrpCd = "r1", title = "g", detailInfo = words() };
            FileSystemForReciteRireki.WriteJsonForReciteRireki(path, grp);
            // Marks the second word, book, as recited ("1") in the stored group.
            FileSystemForReciteRireki.SetReciteKbnForDetailRireki(path, grp, words()[1], "1");

            // The overload keyed by the group code string rewrites the words with status "0"; the
            // stored "1" must survive.
            FileSystemForReciteRireki.WriteJsonForReciteDetailRireki(path, "r1", words());
            Assert.Equal(new[] { "0", "1" }, FileSystemForReciteRireki.GetReciteDetailInfo(path, "r1").Select(w => w.reciteKbn));

            // The overload taking the group entity must keep the stored status in the same way.
            FileSystemForReciteRireki.WriteJsonForReciteDetailRireki(path, grp, words());
            Assert.Equal(new[] { "0", "1" }, FileSystemForReciteRireki.GetReciteDetailInfo(path, "r1").Select(w => w.reciteKbn));
        }

        [Fact]
        public void ReciteGroupGetsItsSectionsOnRewriteAndAnUnknownGroupFallsBackToTheFirstWithItsOwnWords()
        {
            string path = PathOf("recite_rireki");
            // The first write has no sections or words; the second write of the same group code
            // must add them to the stored group.
            FileSystemForReciteRireki.WriteJsonForReciteRireki(path, new ReciteGrpEntity { countyCd = "156", onlineGrpCd = "r1", title = "g" });
            FileSystemForReciteRireki.WriteJsonForReciteRireki(path, new ReciteGrpEntity { countyCd = "156", onlineGrpCd = "r1", title = "g",
                sectionInfo = new List<ReciteSectionEntity> { new ReciteSectionEntity() },
                detailInfo = new List<ReciteDetailEntity> { new ReciteDetailEntity { countyCd = "156", onlineGrpCd = "r1", word = "apple" } } });

            // r9 is not stored, so the read returns the first group (r1) together with its own
            // section and word.
            var grp = FileSystemForReciteRireki.GetReciteGrpInfo(path, "r9");
            Assert.Equal("r1", grp.onlineGrpCd);
            Assert.Single(grp.sectionInfo);
            Assert.Equal("apple", grp.detailInfo.Single().word);

            var server = new List<ReciteGrpEntity> { new ReciteGrpEntity { countyCd = "156", onlineGrpCd = "r1" }, new ReciteGrpEntity { countyCd = "156", onlineGrpCd = "r2" } };
            // The server list is passed in and compared afterwards; the test expects it to come
            // back with the same groups in the same order.
            FileSystemForReciteRireki.ClearOldReciteRireki(path, server);
            Assert.Equal(new[] { "r1", "r2" }, server.Select(g => g.onlineGrpCd));
        }

        [Fact]
        public void HomeworkSavedAgainStartsOverAtTheFirstQuestion()
        {
            string path = PathOf("homework");
            // Each call rewrites the questions for book b1, type "1"; the empty list is enough to
            // create the entry.
            FileSystemForHomework.WriteJsonForHwkHwkInfo(path, "b1", "1", new List<HwkTypeAEntity>());
            FileSystemForHomework.WriteJsonForHwkHwkPosition(path, "b1", "1", 3);
            FileSystemForHomework.WriteJsonForHwkHwkInfo(path, "b1", "1", new List<HwkTypeAEntity>());
            // The position of 3 written between the two saves does not survive the second save.
            Assert.Equal(0, FileSystemForHomework.ReadJsonForHwkHwkInfo(path, "b1", "1").position);
        }
    }
}
