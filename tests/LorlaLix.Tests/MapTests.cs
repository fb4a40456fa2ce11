using System.Linq;
using Android.App;
using FileSystem;
using LorlaLix.Example;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>The map: positions and location friends, two users on one server.</summary>
    public class MapTests : AppTest
    {
        public MapTests(AppFixture fixture) : base(fixture) { }

        /// <summary>Starts the app as a login leaves it (user and its file) and opens the map from the Home tool entry of type map.</summary>
        void OpenMapAs(string userId)
        {
            Common.UserInfoApp = Data.users.First(u => u.userId == userId);
            FileSystemForUserInfo.WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);
            FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI,
                new ToolsEntity { toolIcon = Resource.Drawable.page_tools_map_normal, toolType = "map", toolName = L("LANG_OTHER_TOMAP") });
            Common.LocManager = null; // a new device: no position yet
            Common.ListLocation = null;
            Start();
            WaitFor(() => Host.Views().Any(v => Host.Describe(v).Contains("img=toTource ")));
            Tap("toTource");
            WaitFor(() => AndroidHost.TopActivity is ShowMapController);
        }

        [Fact]
        public void PositionsRequestAcceptAndShowOnMap()
        {
            try
            {
                // user01: default centre, then "my location" after a fix
                OpenMapAs("user01");
                Assert.Contains("35.174300, 136.909369", Texts());
                Host.Execute("gps 31.2304 121.4737");
                Tap("tolocimg");
                Assert.Contains("31.230400, 121.473700", Texts());

                // "+": search user02, also share position, request
                Tap("person_add_grey_18x18");
                Host.Execute("type " + Index(v => v is MyTextField) + " user02");
                Tap("search_grey_18x18");
                WaitFor(() => Texts().Contains("Hanako"));
                TapWhere(v => v is MySwitch);
                Tap(L("LANG_MAP_BTN_REQUEST"));
                var sent = Data.gpsUsers.Single(r => r.fromUserId == "user01" && r.toUserId == "user02");
                Assert.Equal(("0", "0"), (sent.approveKbn, sent.posShareKbn));

                // while logged in the app uploads its last position every 20 s, from the call's context
                WaitFor(() => Data.locations.ContainsKey("user01"), 25);
                Assert.Equal(31.2304, Data.locations["user01"].latitude);

                // user02: the bell shows the request; accept with position sharing, for both users
                OpenMapAs("user02");
                WaitFor(() => Texts().Contains("1"));
                Tap("bell159");
                Tap(L("LANG_MAP_BTN_AGREE_BOTH"));
                Assert.All(Data.gpsUsers, r => Assert.Equal(("1", "2"), (r.approveKbn, r.posShareKbn)));
                Assert.Equal(2, Data.gpsUsers.Count);
                WaitFor(() => Texts().Count(t => t == "Xiao Ming") == 1); // the strip refreshed, "+" kept
                Assert.Contains(Host.Views(), v => Host.Describe(v).Contains("img=person_add_grey_18x18 "));

                // the friend's icon: show on map centres on user01's position from the server, with its marker
                Tap("Xiao Ming");
                Tap(L("LANG_MAP_BTN_TOFRIEND"));
                Assert.Contains("31.230400, 121.473700", Texts());
                Assert.Contains(Texts(), t => t.StartsWith("Xiao Ming (31.230400, 121.473700)"));
            }
            finally { Common.UserInfoApp = new UserInfoEntity(); }
        }
    }
}
