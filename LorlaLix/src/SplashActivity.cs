/*
 * Portrait launcher splash activity that, once resumed, opens StartViewController from a
 * background task. NoHistory keeps it out of the back stack, and back presses are ignored.
 */
using Android.OS;
using Android.Content.PM;
using Android.Support.V7.App;
using Android.App;
using Android.Content;

namespace LorlaLix
{

    [Activity(Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : AppCompatActivity
    {

        /// <summary>
        /// OnCreateメソッド
        /// </summary>
        /// <param name="savedInstanceState"></param>
        /// <param name="persistentState"></param>
        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {

            base.OnCreate(savedInstanceState, persistentState);
        }


        /// <summary>
        /// OnResumeメソッド
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();  
            // The launch runs on a thread-pool task rather than directly inside OnResume.
            System.Threading.Tasks.Task startupWork = new System.Threading.Tasks.Task(() => { SimulateStartup(); });
            startupWork.Start();

        }

        /// <summary>
        /// 画面戻るボタンを無効
        /// </summary>
        public override void OnBackPressed()
        {
        }

        async void SimulateStartup()
        {
          // The Intent is built from the application context rather than from this activity.
          StartActivity(new Intent(Android.App.Application.Context, typeof(StartViewController)));
        }
    }
}
