using System;
using System.Linq;
using System.Net;
using System.Reflection;
using CommonTool;
using FileSystem;
using ReadYQRCode;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>
    /// DSB バックエンドの代替: the app's own WebXxxService wrappers (controller null: an error would throw) against the
    /// in-process server; a set then its get, lookups that find nothing, only-newer notifications.
    /// </summary>
    public class ServerTests : AppTest, IDisposable
    {
        public ServerTests(AppFixture fixture) : base(fixture) { }

        public void Dispose()
        {
            Common.UserInfoApp = null;
            Common.NotificationDt = null;
        }

        [Fact]
        public void UserInfoIsStoredWithAvatarAndNeedsTheRightPassword()
        {
            Assert.Null(WebUserService.getUserInfo(null, "user01", "wrong"));
            Common.UserInfoApp = WebUserService.getUserInfo(null, "user01", "pass01");
            Assert.Equal("Xiao Ming", Common.UserInfoApp.nickName);

            Common.UserInfoApp.nickName = "Ming";
            var set = WebUserService.SetUserInfo(null, Common.UserInfoApp, new byte[] { 255, 0, 0, 0, 0, 255 }, 2, 1);
            var got = WebUserService.getUserInfo(null, "user01", "pass01");
            Assert.Equal("Ming", got.nickName);
            Assert.Equal(set.userPic, got.userPic);
            byte[] png = new WebClient().DownloadData(got.userPic);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        }

        [Fact]
        public void GpsRequestIsListedForBothUsers()
        {
            Common.UserInfoApp = WebUserService.getUserInfo(null, "user01", "pass01");
            Assert.Empty(WebUserService.getGPSUserList(null, "user01"));

            var row = WebUserService.SetNewGpsUser(null, new GPSUserEntity { fromUserId = "user01", toUserId = "user02", approveKbn = "0", posShareKbn = "0", openKbn = "0" });
            Assert.Equal("user02", row.toUserId);
            var mine = WebUserService.getGPSUserList(null, "user01").Single();
            Assert.Equal(Data.users[1].nickName, mine.nickName);
            Assert.Contains(WebUserService.getNewGPSUserList(null, "user02"), r => r.fromUserId == "user01");
            Assert.Null(WebUserService.GetGPSInfoByUserId(null, "user02"));   // not shared yet
        }

        [Fact]
        public void FeedbackIsListedAndOnlyNewerNotificationsCome()
        {
            Common.UserInfoApp = WebUserService.getUserInfo(null, "user01", "pass01");
            WebSetService.setFeedbackInfo(null, new FeedbackEntity { title = "Video size", content = "Bigger please", openKbn = "0" });
            var list = WebSetService.getFeedbackListInfo(null, 0, 50);
            Assert.Equal(new[] { "Video size", "Audio of lesson 2" }, list.Select(f => f.title));
            Assert.Equal("user01", list[0].userId);
            Assert.Equal(1, WebSetService.getFeedbackInfo(null, 1).ansCount);

            Common.NotificationDt = "2025-01-15 09:00:00";
            var n = WebSetService.getNotification(null);
            Assert.Equal(new[] { "N0003" }, n.listEntity.Select(e => e.requestId));
            Common.NotificationDt = n.datetime;
            Assert.Empty(WebSetService.getNotification(null).listEntity);
            Assert.Equal("1.1.0", WebSetService.getNewVersionForAndroid(null));
        }

        [Fact]
        public void LikeCountRisesAndUnknownBookIsNull()
        {
            Assert.Equal("13", WebMstService.countupOkiniiri(null, "156", "9784062748681"));
            Assert.Equal("13", WebMstService.getBookMastInfo(null, "156", "9784062748681").saleKiniiriKount);
            Assert.Null(WebMstService.getBookMastInfo(null, "156", "9780000000002"));
            Assert.Null(WebMstService.getDatailInfoByQRCode(null, "1569784062748681009001"));
            Assert.Equal("1-1 Good morning", WebMstService.getDatailInfoByQRCode(null, "1569784062748681001001").snTitle);
        }

        [Fact]
        public void HomeworkTypesOfOneBookAndNoneForAnother()
        {
            var types = WebHwkService.getHomeworkTypeListWithBookcd(null, "9784062748681");
            Assert.Equal(new[] { "1", "2", "5", "4" }, types.Select(t => t.homeworkKbn));
            Assert.True(WebHwkService.getIsHaveHomework(null, "9784062748681"));
            Assert.False(WebHwkService.getIsHaveHomework(null, "9780141036144"));
            Assert.Empty(WebHwkService.getHomeworkTypeListWithBookcd(null, "9780141036144"));
            Assert.Equal(2, WebHwkService.getReciteGrpListCount(null));
        }

        [Fact]
        public void UploadedLessonJoinsAnEmptyGroup()
        {
            Assert.Empty(WebOnvService.getOnlinevDetailListInfo(null, "156", "V003", ""));
            // アプリに呼び出し元のない internal のアップロード
            var set = typeof(WebOnvService).GetMethod("setOnlinevDetailInfo", BindingFlags.NonPublic | BindingFlags.Static);
            var lesson = new OnlinevDetailEntity { countyCd = "156", onlineGrpCd = "V003", sectionBang = "1", snBang = "1", title = "New", videoPath = "v.mp4", bookViewKbn = "00" };
            Assert.True((bool)set.Invoke(null, new object[] { null, new byte[] { 1, 2, 3 }, lesson }));

            var got = WebOnvService.getOnlinevDetailListInfo(null, "156", "V003", "").Single();
            Assert.Equal("New", got.title);
            Assert.Equal(new byte[] { 1, 2, 3 }, new WebClient().DownloadData(got.bookPic));
        }

        [Fact]
        public void DictionaryFindsWordsAndTranslatesWordByWord()
        {
            Assert.Equal("书；书本", WebHtmlService.getDictionaryInfoByWord(null, "Book", 840156).searchedWords[0].word);
            Assert.Null(WebHtmlService.getDictionaryInfoByWord(null, "zebra", 840156));
            Assert.Equal("我喜欢苹果", WebHtmlService.getTranslatorInfoByWord(null, "I like apple", 840156).transResult);
            Assert.Equal("I like apple", WebHtmlService.getTranslatorInfoByWord(null, "我喜欢苹果", 156840).transResult);
            Assert.Equal("", WebHtmlService.getTranslatorInfoByWord(null, "zebra", 840156).transResult);
        }

        [Fact]
        public void GrayImageIsDecodedAndBlankGivesEmpty()
        {
            byte[] px = ReadYQRCodeTests.Draw(CreateYQRCode.CreateYQRCodeByInf("156", "9784062748681", 1, 2), 8, 40, out int w, out int h);
            Assert.Equal("1569784062748681001002", WebYqrService.getYqrInfoByImg(null, px, w, h));
            Assert.Equal("", WebYqrService.getYqrInfoByImg(null, Enumerable.Repeat((byte)255, 100 * 100).ToArray(), 100, 100));
        }
    }
}
