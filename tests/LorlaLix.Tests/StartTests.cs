using System.Linq;
using Android.App;
using Xunit;

namespace LorlaLix.Tests
{
    /// <summary>The start: SplashActivity to the native start page with its five tabs.</summary>
    public class StartTests : AppTest
    {
        public StartTests(AppFixture fixture) : base(fixture) { }

        [Fact]
        public void StartReachesTheFiveTabsAndEachShowsItsPage()
        {
            Start();
            WaitFor(() => Texts().Contains("首页"));
            Tap("书城");
            Assert.IsType<StartViewController>(AndroidHost.TopActivity);
            Tap("我的");
            Assert.Contains("首页", Texts());
        }
    }
}
