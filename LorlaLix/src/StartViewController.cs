/*
 * Start screen activity that keeps the shared screen size in portrait order and then runs in one
 * of two modes chosen from the shared page config: a web-backed view or a native toolbar. In web
 * mode, one background task caches the fetched page config and checks once for a newer app
 * version. In native mode, a background loop repeats the version check and badge counts every
 * three seconds until the activity is destroyed. A privacy-policy dialog is fetched and shown
 * until accepted. Outgoing navigation is filled in by PrepareForSegue, and returning results flow
 * through OnActivityResult to BackToStartViewController, which refreshes native tabs or calls a
 * JavaScript function in the web page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// Lets VIEW intents carrying the declared scheme and host, including links opened from a
    /// browser, launch this activity.
    /// </summary>
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, DataHost = "jalvitor.example", DataScheme = "myapp", Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden)]
    public class StartViewController :BaseController
    {
        // Non-null only in web mode; it is created in OnCreate and may be recreated in
        // BackToStartViewController, and OnDestroy closes it.
        StartViewForWeb viewForWeb = null;
           
        protected override void OnCreate(Bundle savedInstanceState)
        {
            Window.AddFlags(WindowManagerFlags.AllowLockWhileScreenOn);

            // Removes any saved "info" entry before base.OnCreate receives the bundle, so that
            // entry is not carried into the restored state.
            if (savedInstanceState != null && savedInstanceState.ContainsKey("info"))
            {
                savedInstanceState.Remove("info");
            }

            // A width below 1 is treated as not yet measured, so the base controller is
            // initialised before the size is used.
            if (Common.ScreenWidth < 1)
            {
                initBaseController();
            }

            // The activity is locked to portrait, so a stored width larger than the height is
            // swapped; for example 1920 x 1080 becomes width 1080 and height 1920. The same swap
            // runs in OnActivityResult, OnResume and OnStart.
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float t = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = t;
            }

            // Set before base.OnCreate; BackToStartViewController later compares it with ToPage
            // and passes it to the web page.
            FromPage = "to_start";

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.StartViewController);

            // Passes PrepareForSegue to the base controller as the handler that fills outgoing
            // intents by destination key.
            SetBaseController(PrepareForSegue);

            // Any ispage value other than "0" selects web mode; exactly "0" selects the native
            // toolbar branch below.
            if (!"0".Equals(Common.PageIsWebInfo.startMainView.ispage))
            {
                RelativeLayout webLayout = FindViewById<RelativeLayout>(Resource.Id.webLayout);
                webLayout.Visibility = ViewStates.Gone;
                viewForWeb = new StartViewForWeb(this, CrossFunction.GetTitleByWebPage(Common.PageIsWebInfo.startMainView.isShowStatus,
                    Common.PageIsWebInfo.startMainView.title, string.Empty));

                 // The network calls run off the UI thread, and every dialog, file check or view
                 // change is marshalled back through RunOnUiThread.
                 System.Threading.Tasks.Task.Run(() =>
                 {
                     Console.WriteLine("Task.Run WebMstService.getPageIsWebInfo end");
                     PageIsWebEntity pageIsWebEntity = WebMstService.getPageIsWebInfo(this);

                     // A null response skips the write entirely, so a failed fetch leaves the
                     // cached "pageisweb" entry untouched.
                     if (pageIsWebEntity != null)
                     {
                         KeyInfoEntity keyInfo = new KeyInfoEntity();
                         keyInfo.key = "pageisweb";
                         keyInfo.info = JsonConvert.SerializeObject(pageIsWebEntity);
                         string fileName = CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json";
                         FileSystemForKeyRireki.WriteJsonForRireki(fileName, keyInfo);
                         Console.WriteLine("Task.Run WebMstService.getPageIsWebInfo end");
                     }

                     //最新バージョンを確認する
                     // バージョンを取得する
                     string newVersion = WebSetService.getNewVersionForAndroid(this);

                     RunOnUiThread(() =>
                     {
                         // 初めて起動する場合、「バージョン情報」を　シャープにセットする
                         string version = FileSystemForUserInfo.ReadJsonForNewVersion(CommonFileNameConst.JSON_PATH_USER);

                         // If the stored version is empty or older than the installed one, it is
                         // reset to the installed version; for example, stored 1.2 with installed
                         // 1.3 becomes 1.3. System.Version throws on strings that are not dotted
                         // numbers.
                         if (string.IsNullOrEmpty(version) || new System.Version(version).CompareTo(new System.Version(Common.Version)) < 0)
                         {
                             version = Common.Version;
                             FileSystemForUserInfo.WriteJsonForNewVersion(CommonFileNameConst.JSON_PATH_USER, version);
                         }

                         // Prompts only when the server version is newer than the stored one.
                         // Storing newVersion afterwards stops a repeat prompt: stored 1.3 and
                         // server 1.4 shows the dialog and stores 1.4, and the next comparison of
                         // 1.4 with 1.4 is not below zero.
                         if (!string.IsNullOrEmpty(newVersion) && new System.Version(version).CompareTo(new System.Version(newVersion)) < 0)
                         {
                             MessageBox.Show(this,
                                    LANG.getString("LANG_MSG_WARNING"),
                                    string.Format(LANG.getString("LANG_MSG_VERSION"), newVersion),
                                    LANG.getString("LANG_MSG_BTN_DOWNLOAD"),
                                    LANG.getString("LANG_MSG_BTN_CANCEL"),
                                    new MessageBox.OkBtnHandler(DownloadBtnClick),
                                    null);

                             FileSystemForUserInfo.WriteJsonForNewVersion(CommonFileNameConst.JSON_PATH_USER, newVersion);
                         }
                     });
                 });
            }
            else
            {
                // Native mode builds the toolbar for the "START" page before the polling loop
                // starts updating its badges.
                CommonToolBar.AddToolBar(this, "START");
                CommonToolBar.ScanBtnTouchUP();
                // Webからデータを受取る
                System.Threading.Tasks.Task.Run(() => { 
                    // Polls until the activity reports it is destroyed, sleeping three seconds
                    // between rounds, so each round repeats the version check and both badge
                    // updates.
                    while (!IsDestroyed)
                    {
                        //最新バージョンを確認する
                        // バージョンを取得する
                        string newVersion = WebSetService.getNewVersionForAndroid(this);

                        // The GPS user list is fetched only for a logged-in user; a null or empty
                        // list sets the ForOther badge to 0.
                        if (Common.IsLogin)
                        {
                            List<GPSUserEntity> gpsInfo = WebUserService.getNewGPSUserList(this, Common.UserInfoApp.userId);
                            RunOnUiThread(() =>
                            {
                                int count = 0;
                                if (gpsInfo != null && gpsInfo.Count > 0)
                                {
                                    count = gpsInfo.Count;
                                }
                                CommonToolBar.UpdateForNotificationCount(count, NotifiType.ForOther);
                            });
                        }
                        // The version check here mirrors the web-mode check, so a prompt appears
                        // at most once per newer server version, even though it runs every round.
                        RunOnUiThread(() =>
                        {
                            // 初めて起動する場合、「バージョン情報」を　シャープにセットする
                            string version = FileSystemForUserInfo.ReadJsonForNewVersion(CommonFileNameConst.JSON_PATH_USER);

                            if (string.IsNullOrEmpty(version) || new System.Version(version).CompareTo(new System.Version(Common.Version)) < 0)
                            {
                                version = Common.Version;
                                FileSystemForUserInfo.WriteJsonForNewVersion(CommonFileNameConst.JSON_PATH_USER, version);
                            }

                            if (!string.IsNullOrEmpty(newVersion) && new System.Version(version).CompareTo(new System.Version(newVersion)) < 0)
                            {
                                MessageBox.Show(this,
                                       LANG.getString("LANG_MSG_WARNING"),
                                       string.Format(LANG.getString("LANG_MSG_VERSION"), newVersion),
                                       LANG.getString("LANG_MSG_BTN_DOWNLOAD"),
                                       LANG.getString("LANG_MSG_BTN_CANCEL"),
                                       new MessageBox.OkBtnHandler(DownloadBtnClick),
                                       null);

                                FileSystemForUserInfo.WriteJsonForNewVersion(CommonFileNameConst.JSON_PATH_USER, newVersion);
                            }

                            // The ForMy badge comes from the local notification count and is
                            // updated every round, whether or not anyone is logged in.
                            int newTimelineCount = NotificationContent.GetCountNotification();
                            CommonToolBar.UpdateForNotificationCount(newTimelineCount, NotifiType.ForMy);
                        });
                        System.Threading.Thread.Sleep(3000);
                    }
                });
            }

            // Stays false until the policy is accepted, so the policy is fetched again on every
            // launch until then.
            bool privacyFlag = FileSystemForUserInfo.ReadJsonForPrivacyPolicy(CommonFileNameConst.JSON_PATH_USER);
            if (!privacyFlag)
            {
                Task.Run(() =>
                {
                    PrivacyPolicyEntity privacyInfo = WebSetService.getPrivacyPolicyInfo(this);
                    // An empty title marks the policy as accepted without showing anything, so
                    // later launches skip the fetch.
                    if (!string.IsNullOrEmpty(privacyInfo.title))
                    {
                        RunOnUiThread(() =>
                        {
                            // The dialog is sized to the screen minus four INTERVAL units in each
                            // dimension, using the swapped portrait values.
                            MessageBox.ShowHtml(this,
                                privacyInfo.title,
                                privacyInfo.message,
                                privacyInfo.buttonOk,
                                privacyInfo.buttonCancel,
                                new MessageBox.OkBtnHandler(this.PrivacyOkBtnClick),
                                new MessageBox.CancelBtnHandler(this.PrivacyCancelBtnClick),
                                (int)(Common.ScreenWidth- 4 * CommonConst.INTERVAL), 
                                (int)(Common.ScreenHeight-4* CommonConst.INTERVAL));
                        });
                    }
                    else//バックエンドにタイトル取得失敗時、プライバシーポリシーの表示というアラトを スキップ
                    {
                        FileSystemForUserInfo.WriteJsonForPrivacyPolicy(CommonFileNameConst.JSON_PATH_USER, true);
                    }
                });
            }

        }

        protected override void OnDestroy()
        {
            // Closes the web page before base teardown; in native mode this is null, and the
            // polling loop ends on its own once IsDestroyed turns true.
            if (viewForWeb != null)
            {
                viewForWeb.PageCloseForWeb();
            }
           
            base.OnDestroy();
            return;
        }
        //プライバシーポリシーの同意
        private void PrivacyOkBtnClick(string info)
        {
            // Persisting true makes OnCreate skip the policy fetch on later launches.
            FileSystemForUserInfo.WriteJsonForPrivacyPolicy(CommonFileNameConst.JSON_PATH_USER, true);
        }

        //プライバシーポリシーを拒否
        private void PrivacyCancelBtnClick()
        {
            //アプリ終了
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        // Opens the store link constant through an ACTION_VIEW intent so the user can download the
        // newer version.
        private void DownloadBtnClick(string info)
        {
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(CommonFileNameConst.LINK_ANDROID_SHOP_CHINA));
            this.StartActivity(intent);
        }

        // Re-applies the portrait swap, because the shared size may have changed while another
        // screen was in front.
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float t = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = t;
            }

            // Results for the parent request code go to BackToStartViewController; for any other
            // code, only a Canceled result refreshes the three native tabs.
            if (requestCode == Common.REQUEST_PARENT_CODE)
            {
                BackToStartViewController(data);
            }
            else
            {
                if (resultCode.Equals(Result.Canceled))
                {
                    CommonToolBar.RefreshMy();
                    CommonToolBar.RefreshOnlinev();
                    CommonToolBar.RefreshBookShop();
                }
            }
        }
        
        protected override void OnResume()
        {
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float t = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = t;
            }
            base.OnResume();

            Intent intent = Intent;
            if (Android.Content.Intent.ActionView.Equals(intent.Action))
            {
                Android.Net.Uri uri = intent.Data;
            }
        }

        protected override void OnStart()
        {
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float t = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = t;
            }
            base.OnStart();

            // IsReStart is a one-shot flag, cleared here so it affects a single start.
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }

        }
        // Ignores null arguments, and unknown destination keys leave the intent unchanged. Most
        // keys copy ObjectData and ScreenMode and then clear ObjectData; "to_detail" also passes
        // YqrCode and clears only YqrCode.
        public void PrepareForSegue(string to, Intent intent)
        {
            if (to == null || intent == null)
            {
                return;
            }

            if (string.Equals(to, "to_detail"))
            {
                intent.PutExtra("YqrCode", YqrCode);
                intent.PutExtra("ScreenMode", ScreenMode);
                SetObjectDataToIntent(intent, ObjectData);
                YqrCode = string.Empty;
            }
            else if (string.Equals(to, "to_detail_list"))
            {
                SetObjectDataToIntent(intent, ObjectData);
                intent.PutExtra("ScreenMode", ScreenMode);
                ObjectData = null;
            }
            else if (string.Equals(to, "to_set"))
            {
                SetObjectDataToIntent(intent, ObjectData);
                intent.PutExtra("ScreenMode", ScreenMode);
                ObjectData = null;
            }
            else if (string.Equals(to, "to_set_detail"))
            {
                SetObjectDataToIntent(intent, ObjectData);
                intent.PutExtra("ScreenMode", ScreenMode);
                ObjectData = null;
            }
            else if (string.Equals(to, "to_hwk"))
            {
                SetObjectDataToIntent(intent, ObjectData);
                intent.PutExtra("ScreenMode", ScreenMode);
                ObjectData = null;
            }
            else if (string.Equals(to, "to_trans"))
            {
                //カーテン表示
                intent.PutExtra("ObjectData", ObjectData.ToString());
                ObjectData = null;
            }

          
        }

        // In native mode, the BackToInfo extra picks which tab to refresh, and each match returns
        // early. Without the extra, BackToInfo keeps its previous value. In web mode, the result
        // is forwarded to the page as a JavaScript call.
        public void BackToStartViewController(Intent intent)
        {
            if ("0".Equals(Common.PageIsWebInfo.startMainView.ispage))
            {
                if (intent != null && intent.HasExtra("BackToInfo"))
                {
                    this.BackToInfo = intent.GetStringExtra("BackToInfo");
                }

                if (intent != null && ("logout".Equals(BackToInfo)
                    || "chglang".Equals(BackToInfo)
                    || "chguserinfo".Equals(BackToInfo)))
                {
                    //マイメニューの画面を更新する
                    CommonToolBar.RefreshMy();
                    return;
                }

                if (intent != null && "onlinev".Equals(BackToInfo))
                {
                    //オンラインVの画面を更新する
                    CommonToolBar.RefreshOnlinev();
                    return;
                }

                if (intent != null && "book".Equals(BackToInfo))
                {
                    //書店の画面を更新する
                    CommonToolBar.RefreshBookShop();
                    return;
                }

                //戻り位置が画面の上部にならないため、強制復帰
                if (ToPage.Equals(FromPage))
                {
                    //KEY_FROM と KEY_JUMP　が同じ場合、画面を更新する
                    CommonToolBar.RefreshPage();
                }
            }
            else
            {
                // When the return target equals this page, the web view is rebuilt with the same
                // title settings before the result is delivered.
                if (viewForWeb != null && ToPage.Equals(FromPage))
                {
                    //KEY_FROM と KEY_JUMP　が同じ場合、画面を更新する
                    viewForWeb = new StartViewForWeb(this, CrossFunction.GetTitleByWebPage(Common.PageIsWebInfo.startMainView.isShowStatus,
                        Common.PageIsWebInfo.startMainView.title, string.Empty));
                }

                //成功というときにサーバに戻るは情報
                string url = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", FromPage, System.Web.HttpUtility.JavaScriptStringEncode(ScreenMode + "__" + YqrCode));
                // Runs the call inside the page held by viewForWeb; the same string is then
                // written to the console for tracing.
                viewForWeb.resultView.EvaluateJavascript(url);
                System.Console.Out.WriteLine(url);
            }

        }

    }

}
