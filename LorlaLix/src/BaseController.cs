/*
 * Serves as the shared Activity base for the app's screens. It keeps screen sizes, user settings,
 * notifications and page-control data in the static Common fields, copies navigation extras from
 * the incoming Intent into fields, and moves between screens by mapping route strings to
 * controller types. initBaseController fills the shared state once per process and starts a
 * polling loop. SetBaseController looks up RelativeLayoutBase, so the content view needs to be set
 * before it for the size adjustment to apply; it also stores the callback that PerformSegue
 * invokes. Common.ListTypeOfPage acts as a stack of controller types: PerformSegue trims it, then
 * either starts a new Activity for a result or finishes back to one already on the stack.
 */
using Android.OS;
using Android.Views;
using System;
using Android.App;
using Android.Widget;
using Android.Content;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Graphics;
using Android.Content.Res;
using System.Text;
using System.Net;
using System.Runtime.Serialization.Json;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// Applies a full-screen, title-less platform theme to this activity.
    /// </summary>
    [Activity(Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]
    public class BaseController : Activity
    {
        //-------------------プロパティ-------------------

        //ビューコントローラー状態モード
        public string ViewMode = "";

        //遷移前の画面
        public string FromPage = "";
        public string ToPage = "";
        /// <summary>
        /// ScreenMode, BackToInfo and YqrCode start empty and take the matching Intent extra in
        /// SetBaseController. Each becomes null if reading its extra throws. BackToInfo is also
        /// copied into every Intent that PerformSegue builds.
        /// </summary>
        public string ScreenMode = "";
        public string BackToInfo = "";
        public string YqrCode = "";


        /// <summary>
        /// Root layout found by SetBaseController. It is null until then, or when the content view
        /// has no RelativeLayoutBase.
        /// </summary>
        public Android.Widget.RelativeLayout View
        {
            get;
            set;

        }

        /// <summary>
        /// Invoked by PerformSegue with the route string and the Intent just built, before that
        /// Intent is started or returned, so extras can be added to it. It is set only through
        /// SetBaseController.
        /// </summary>
        private onComplete PrepareForSegueCallback;
        /// <summary>
        /// Payload read from the ObjectData extra in SetBaseController; BaseShowDetailList also
        /// overwrites it with service results requested from JavaScript.
        /// </summary>
        public object ObjectData;
        /// <summary>
        /// Set to true by PerformSegue and OnDestroy and never reset to false here.
        /// </summary>
        public bool IsClosed = false;
        /// <summary>
        /// Set to true by OnRestart and never cleared here.
        /// </summary>
        public bool IsReStart = false;   //リスタートで真


        //-------------------デリゲート-------------------

        public SetMethodByJs setMethodByJs;

        /// <summary>
        /// Hooks through which a page hands calls to the controller. Each Call wrapper below does
        /// nothing, or returns an empty string, while its delegate is unset.
        /// </summary>
        public delegate void SetMethodByJs(string info);

        public GetMethodByJs getMethodByJs;

        public delegate string GetMethodByJs(string info);

        public SetBackPressedByJs setBackPressedByJs;

        public delegate void SetBackPressedByJs();

        public void CallSetMethodByJs(string info)
        {
            if (setMethodByJs != null)
            {
                setMethodByJs(info);
            }

        }

        public string CallGetMethodByJs(string info)
        {
            string result = string.Empty;

            if (getMethodByJs != null)
            {
                result = getMethodByJs(info);
            }

            return result;

        }
        /// <summary>
        /// With a JS handler present, the back key goes to that handler and the activity is not
        /// finished; otherwise the default back action runs.
        /// </summary>
        public async override void OnBackPressed()
        {
            if (setBackPressedByJs != null)
            {
                setBackPressedByJs();
            }
            else
            {
                System.Console.Out.WriteLine("OnBackPressed");
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Answers a key with a string snapshot of shared state. An unrecognized key, including a
        /// different letter case of a known one, yields an empty string.
        /// </summary>
        public string GetCommonInfo(string info)
        {
            //共通情報取得
            string result = string.Empty;

            if ("IsLogin".Equals(info))
            {
                // bool.ToString gives "True" or "False", unlike the "1"/"0" returned for
                // Feedbackback and Notification.
                result = Common.IsLogin.ToString();
            }
            else if ("Version".Equals(info))
            {
                result = Common.Version;
            }
            else if ("ModelNumber".Equals(info))
            {
                result = Common.ModelNumber;
            }
            else if ("UserId".Equals(info))
            {
                result = Common.UserId;
            }
            else if ("Country".Equals(info))
            {
                result = Common.Country.ToString();
            }
            else if ("Lang".Equals(info))
            {
                result = Common.Lang;
            }
            else if ("Feedbackback".Equals(info))
            {
                result = Common.IsFeedbackOpen ? "1" : "0";
            }
            else if ("Notification".Equals(info))
            {
                result = Common.IsAllowNotification ? "1" : "0";
            }
            else if ("UserInfo".Equals(info))
            {
                // The whole user info object is returned in its serialized form.
                result = CommonFunction.Serialize(Common.UserInfoApp);
            }
            else if ("StatusBarHeight".Equals(info))
            {
                result = Common.StatusBarHeight.ToString();
            }
            else if ("ScreenWidth".Equals(info))
            {
                result = Common.ScreenWidth.ToString();
            }
            else if ("ScreenHeight".Equals(info))
            {
                result = Common.ScreenHeight.ToString();
            }
            else if ("Uuid".Equals(info))
            {
                result = CommonFunction.GetUUID(this);
            }
            else if ("Manu".Equals(info))
            {
                result = Common.ManufacturerName;
            }
            else if ("Pakage".Equals(info))
            {
                result = this.PackageName;
            }
            return result;
        }

        /// <summary>
        /// Signature of the segue-preparation callback: the route string and the Intent about to be
        /// used.
        /// </summary>
        public delegate void onComplete(string to, Intent intent);

        //-------------------初期設定(セグエ)-------------------
        public void SetBaseController(BaseController.onComplete prepareCallback,bool isLandscape)
        {
            //画面サイズ調整
            if (isLandscape)
            {
                // The shared size is swapped so that width is the longer side in landscape, e.g.
                // 1080x1920 becomes 1920x1080; portrait does the reverse. Because the values live
                // in Common, the swap affects every later screen.
                if(Common.ScreenWidth < Common.ScreenHeight)
                {
                    float temp = Common.ScreenWidth;
                    Common.ScreenWidth = Common.ScreenHeight;
                    Common.ScreenHeight = temp;
                }
            }
            else
            {
                if (Common.ScreenWidth > Common.ScreenHeight)
                {
                    float temp = Common.ScreenHeight;
                    Common.ScreenHeight = Common.ScreenWidth;
                    Common.ScreenWidth = temp;
                }
            }
            // The size fix-up has to happen before the overload below reads the sizes for the root
            // layout.
            SetBaseController(prepareCallback);
        }

        /// <summary>
        /// Stores the callback, loads page-control data if it is not yet loaded, sizes the root
        /// layout, and copies navigation extras from the incoming Intent into fields.
        /// </summary>
        public void SetBaseController(BaseController.onComplete prepareCallback)
        {
            PrepareForSegueCallback = prepareCallback;

            //ページ制御情報取得
            if (Common.PageIsWebInfo == null)
            {
                System.Console.WriteLine("WebMstService.getPageIsWebInfo start");
                string path = CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json";
                // The cached copy is tried first. The web service is asked only when the cache is
                // empty or yields no object, and a successful answer is written back under the
                // same key. initBaseController runs the same sequence.
                string pageIsWebInfoStr = FileSystem.FileSystemForKeyRireki.ReadJsonForRireki(path, "pageisweb");
                if (!string.IsNullOrEmpty(pageIsWebInfoStr))
                {
                    DataContractJsonSerializer json2 = new DataContractJsonSerializer(typeof(PageIsWebEntity));
                    using (System.IO.MemoryStream stream2 = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(pageIsWebInfoStr)))
                    {
                        Common.PageIsWebInfo = (PageIsWebEntity)json2.ReadObject(stream2);
                    }
                }
                if (Common.PageIsWebInfo == null)
                {
                    Common.PageIsWebInfo = WebMstService.getPageIsWebInfo(this);
                    if (Common.PageIsWebInfo != null)
                    {
                        FileSystem.KeyInfoEntity keyInfoEnt = new FileSystem.KeyInfoEntity();
                        keyInfoEnt.key = "pageisweb";
                        keyInfoEnt.info = Newtonsoft.Json.JsonConvert.SerializeObject(Common.PageIsWebInfo);
                        FileSystem.FileSystemForKeyRireki.WriteJsonForRireki(path, keyInfoEnt);
                    }
                }
                System.Console.WriteLine("WebMstService.getPageIsWebInfo end");
            }

            //view
            View = FindViewById<RelativeLayout>(Resource.Id.RelativeLayoutBase);

            if (View != null)
            {
                // The layout is given the stored width, and a height of ScreenHeight plus
                // StatusBarHeight, in pixels.
                View.LayoutParameters.Height = (int)Common.ScreenHeight + Common.StatusBarHeight;
                View.LayoutParameters.Width = (int)Common.ScreenWidth;
            }

            //パラメタ取得

            //遷移元情報
            try
            {
                // Each extra is read in its own try block, so one failing read only nulls its own
                // field. Fields whose extra is absent keep their current value.
                if (Intent != null && Intent.HasExtra("ToPage"))
                {
                    this.ToPage=Intent.GetStringExtra("ToPage");
                }
            }
            catch
            {
                ToPage = null;
            }

            //QRコード取得
            try
            {
                if (Intent != null && Intent.HasExtra("YqrCode"))
                {
                    this.YqrCode = Intent.GetStringExtra("YqrCode");
                }
            }
            catch
            {
                YqrCode = null;
            }

            //ページ向き
            try
            {
                if (Intent != null && Intent.HasExtra("ScreenMode"))
                {
                    this.ScreenMode = Intent.GetStringExtra("ScreenMode");
                }
            }
            catch
            {
                ScreenMode = null;
            }

            //受渡しデータ
            try
            {
                if (Intent != null && Intent.HasExtra("ObjectData"))
                {
                    this.ObjectData = Intent.GetSerializableExtra("ObjectData");
                }
            }
            catch
            {
                ObjectData = null;
            }

            //戻り先情報
            try
            {
                if (Intent != null && Intent.HasExtra("BackToInfo"))
                {
                    BackToInfo = Intent.GetStringExtra("BackToInfo");
                }

            }
            catch
            {
                BackToInfo = null;
            }
        }

        //-------------------初期設定-------------------

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Requested before base.OnCreate and before any content view is set, which the window
            // requires for feature requests.
            RequestWindowFeature(WindowFeatures.NoTitle);


            System.Console.WriteLine("OnCreate");
            // ViewMode tracks the lifecycle as CREATE, START, STOP or DESTROY; OnRestart also sets
            // START.
            ViewMode = "CREATE";


            base.OnCreate(savedInstanceState);

            //音量調節可
            VolumeControlStream = Android.Media.Stream.Music;

        }

        protected override void OnStart()
        {
            System.Console.WriteLine("OnStart");
            ViewMode = "START";

            // The navigation bar colour is reapplied on every start.
            Window.SetNavigationBarColor(Color.Black);

            base.OnStart();



        }

        protected override void OnRestart()
        {
            ViewMode = "START";
            System.Console.WriteLine("OnRestart");
            IsReStart = true;

            base.OnRestart();
        }

        protected override void OnStop()
        {
            ViewMode = "STOP";
            System.Console.WriteLine("OnStop");
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewMode = "DESTROY";
            System.Console.WriteLine("OnStop");
            base.OnDestroy();
            this.IsClosed = true;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {

            // A marker entry is always saved, so any later restore finds it.
            outState.PutString("info", "data");


            base.OnSaveInstanceState(outState);
        }



        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);

            // Any restore from saved state restarts the app rather than rebuilding this screen.
            if (savedInstanceState.ContainsKey("info"))
            {
                //状態復元時は一旦再起動する
                CommonFunction.RestartApp();


            }
        }

        //-------------------共通関数-------------------

        public void SubViewClose(View view)
        {

            // Children are removed first for the two custom container types; any other view type
            // keeps its children.
            if (view is MyView)
            {
                ((MyView)view).RemoveAllViews();
            }
            else if (view is MyScrollView)
            {
                ((MyScrollView)view).RemoveAllViews();

            }

            // The view is detached only when its parent is MyView, RelativeLayout or MyScrollView;
            // with any other parent it stays attached.
            View parentView = (View)view.Parent;
            if (parentView is MyView)
            {
                ((MyView)parentView).RemoveView(view);
            }
            else if (parentView is RelativeLayout)
            {
                ((RelativeLayout)parentView).RemoveView(view);
            }
            else if (parentView is MyScrollView)
            {
                ((MyScrollView)parentView).RemoveView(view);
            }

        }


        //-------------------画面遷移-------------------
        public void PerformSegue(string to, BaseController controller)
        {
            // A null route does nothing and leaves IsClosed unchanged.
            if (to == null)
            {
                return;
            }

            //Controllerのクローズ
            this.IsClosed = true;

            Type toCtrlType = null;
            Intent intent = null;
            // true starts a new Activity; false finishes this one back to an Activity already on
            // the stack.
            bool isCreateNew = true;

            Type crtType = controller.GetType();

            // Route strings map to controller types. An unrecognized string returns here after
            // IsClosed has already been set.
            if (to.Equals("to_detail"))
            {
                toCtrlType = typeof(ShowDetailViewController);
            }
            else if (to.Equals("to_start"))
            {
                toCtrlType = typeof(StartViewController);
            }
            else if (to.Equals("to_detail_list"))
            {
                toCtrlType = typeof(ShowDetailListViewController);
            }
            else if (to.Equals("to_trans"))
            {
                toCtrlType = typeof(ShowVideoController);
            }
            else if (to.Equals("to_set"))
            {
                toCtrlType = typeof(ShowSetController);
            }
            else if (to.Equals("to_set_detail"))
            {
                toCtrlType = typeof(ShowSetDetailController);
            }
            else if (to.Equals("to_set_info"))
            {
                toCtrlType = typeof(ShowSetInfoController);
            }
            else if (to.Equals("to_camera"))
            {
                toCtrlType = typeof(ShowCameraController);
            }
            else if (to.Equals("to_open_folder"))
            {
                toCtrlType = typeof(StartOpenFolderController);
            }
            else if (to.Equals("to_map"))
            {
                toCtrlType = typeof(ShowMapController);
            }
            else if (to.Equals("to_hwk"))
            {
                toCtrlType = typeof(ShowHwkController);
            }
            else if (to.Equals("to_hwk_detail"))
            {
                toCtrlType = typeof(ShowHwkDetailController);
            }
            else
            {
                //処理しない
                return;
            }


            //ここで当ページのCTRLが一つ前のページで、Nextなら、次のページ以降をクリアしてから遷移する
            for (int i = 0; i < Common.ListTypeOfPage.Count; i++)
            {
                // Trims the stack above the first occurrence of the current controller's type, so
                // navigating from an earlier page discards the pages opened after it. Example:
                // [Start, Detail, DetailList] with the current controller Detail at index 1
                // removes index 2, leaving [Start, Detail]. If the current type is not in the
                // list, nothing is trimmed.
                if (crtType.Equals(Common.ListTypeOfPage[i]))
                {
                    if (i < Common.ListTypeOfPage.Count - 1)
                    {
                        int count = Common.ListTypeOfPage.Count;
                        for (int j = count - 1; j >= i + 1; j--)
                        {
                            Common.ListTypeOfPage.RemoveAt(j);
                        }
                    }
                    break;
                }
            }


            // Destination already on the stack: e.g. going to_start from Detail with [Start,
            // Detail] removes Detail, leaving [Start]. This activity then finishes with Result.Ok
            // instead of starting another. The Intent has no component and only carries result
            // extras.
            if (Common.ListTypeOfPage.Contains(toCtrlType))
            {
                //リストの中にあったら、その前まで削除してインスタンスを戻す
                intent = new Intent();
                isCreateNew = false;
                Common.ListTypeOfPage.Remove(crtType);
            }
            else
            {
                // add to List Controller
                if (!crtType.Equals(typeof(ShowCameraController)) && !crtType.Equals(typeof(StartOpenFolderController)))
                {
                    Common.ListTypeOfPage.Add(toCtrlType);
                }
                // Otherwise the type is pushed, e.g. going to_set with [Start, Detail] gives
                // [Start, Detail, ShowSetController], and the Intent targets the new controller
                // type.
                intent = new Intent(controller, toCtrlType);
            }

            // The caller's FromPage travels as the ToPage extra, so the next screen's
            // ReturnToParent routes back by that string. Null values are skipped.
            SetDataToIntent(intent, "ToPage", controller.FromPage);
            SetDataToIntent(intent, "BackToInfo", controller.BackToInfo);

            // prepare callback
            if (PrepareForSegueCallback != null)
            {
                // Runs after the standard extras are set, so the callback can overwrite them.
                PrepareForSegueCallback(to, intent);
            }

            if (isCreateNew)
            {
                // Started for a result with the shared request code.
                StartActivityForResult(intent, Common.REQUEST_PARENT_CODE);
            }
            else
            {
                SetResult(Result.Ok, intent);
                Finish();
            }

        }

        //-------------------エキストラデータ格納-------------------
        public void SetDataToIntent(Intent intent, string key, string data)
        {
            // Null data adds nothing, and any exception from PutExtra is swallowed, so callers get
            // no signal of failure.
            try
            {
                if (data != null)
                {
                    intent.PutExtra(key, data);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Stores the object under the fixed key ObjectData as the string from
        /// CommonFunction.Serialize. Null adds nothing and exceptions are swallowed.
        /// </summary>
        public void SetObjectDataToIntent(Intent intent, object objectData)
        {
            try
            {
                if (objectData != null)
                {
                    intent.PutExtra("ObjectData", CommonFunction.Serialize(objectData));
                }
            }
            catch
            {

            }
        }

        //-------------------遷移元画面に戻る-------------------
        public void ReturnToParent()
        {
            // Navigates by the ToPage string received at startup. If none was supplied, ToPage is
            // empty, so PerformSegue marks the controller closed and returns without navigating; a
            // null ToPage does nothing.
            PerformSegue(ToPage, this);
        }



        //-------------------Handler委譲用関数-------------------
        /// <summary>
        /// 初期設定
        /// </summary>
        protected void initBaseController()
        {
            //リストページが未セットの場合、第一ページホームをセット
            if (Common.ListTypeOfPage == null)
            {
                // The stack is seeded with StartViewController once per process; later calls keep
                // the existing list.
                Common.ListTypeOfPage = new List<Type>();
                Common.ListTypeOfPage.Add(typeof(StartViewController));
            }

            // The masked value is the Android screen-size class (small 1, normal 2, large 3,
            // xlarge 4), used below to pick the scaling reference.
            Common.ModelType = Resources.Configuration.ScreenLayout
                & Android.Content.Res.ScreenLayout.SizeMask;

            // Measuring runs only while ScreenWidth is still below 1, so it happens once. Later
            // screens reuse the stored sizes, including any orientation swap from
            // SetBaseController.
            if (Common.ScreenWidth < 1)
            {
                //画面サイズを取得
                Point realResCheck = new Point();
                this.WindowManager.DefaultDisplay.GetRealSize(realResCheck);

                //NaviBar含めた画面全体の高さから、表示されているエリアの高さを引いてナビバーの高さを求める
                Point displaySizeCheck = new Point();
                WindowManager.DefaultDisplay.GetSize(displaySizeCheck);
                // The navigation bar height is estimated as full height minus usable height, e.g.
                // 2340 - 2200 = 140 px.
                Common.NaviBarHeight = realResCheck.Y - displaySizeCheck.Y;


                //ディスプレイサイズを取得
                Common.ScreenWidth = displaySizeCheck.X;
                Common.ScreenHeight = displaySizeCheck.Y;

                //ステータスバー取得
                int resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
                if (resourceId > 0)
                {
                    Common.StatusBarHeight = Resources.GetDimensionPixelSize(resourceId);

                    // DisplayMetrics serve as a fallback only when GetSize gave no height; the
                    // height taken from them then excludes the status bar.
                    if (Common.ScreenHeight < 1)
                    {
                        Common.ScreenWidth = Resources.DisplayMetrics.WidthPixels;
                        Common.ScreenHeight = Resources.DisplayMetrics.HeightPixels - Common.StatusBarHeight;
                    }

                }

                //ナビゲーションバー取得
                resourceId = Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
                // When the estimate shows a bar and the system dimension exists, the dimension
                // replaces the estimate. ScreenHeight then becomes the full height minus that
                // dimension, e.g. 2340 - 132 = 2208.
                if (resourceId > 0 && Common.NaviBarHeight > 0)
                {
                    Common.NaviBarHeight = Resources.GetDimensionPixelSize(resourceId);

                    Common.ScreenHeight = (int)(realResCheck.Y - Common.NaviBarHeight);
                }



                //スケール調整
                if ((int)Common.ModelType > 2)
                {
                    // On large and xlarge screens, INTERVAL is rescaled in place as its pixel
                    // value times ScreenWidth over the pixel width of 417 dp. If ConvertDp2Px
                    // gives 60 for 20 and 1251 for 417, a 1080 px width yields 60 * 1080 / 1251 ≈
                    // 51.8.
                    CommonConst.INTERVAL = CommonFunction.ConvertDp2Px(this, CommonConst.INTERVAL) * Common.ScreenWidth / CommonFunction.ConvertDp2Px(this, 417);
                }
                else
                {
                    // Other screens use 360 dp as the reference: if ConvertDp2Px gives 60 and
                    // 1080, a 1080 px width keeps INTERVAL at 60.
                    CommonConst.INTERVAL = CommonFunction.ConvertDp2Px(this, CommonConst.INTERVAL) * Common.ScreenWidth / CommonFunction.ConvertDp2Px(this, 360);
                }
            }
            //UI設定
            //設定読み込み
            Common.Lang = FileSystem.FileSystemForUserInfo.ReadJsonForLang(CommonFileNameConst.JSON_PATH_USER);
            Common.IsFeedbackOpen = FileSystem.FileSystemForUserInfo.ReadJsonForFeedbackOpen(CommonFileNameConst.JSON_PATH_USER);
            Common.IsAllowNotification = FileSystem.FileSystemForUserInfo.ReadJsonForAllowNotification(CommonFileNameConst.JSON_PATH_USER);
            Common.NotificationDt = FileSystem.FileSystemForUserInfo.ReadJsonForNotificationDt(CommonFileNameConst.JSON_PATH_USER);

            // Stored notifications are loaded only when none are in memory; a missing file leaves
            // the list null.
            if (Common.ListNotification == null)
            {
                FileSystem.JsonNotiContent jc = FileSystem.FileSystemForNotification.ReadJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION);
                if (jc != null)
                {
                    Common.ListNotification = jc.Rireki;
                }

            }

            Common.IsAllowLocation = FileSystem.FileSystemForUserInfo.ReadJsonForAllowLocation(CommonFileNameConst.JSON_PATH_USER);


            //バージョン取得
            Common.Version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;

            //ページ制御情報取得
            if (Common.PageIsWebInfo == null)
            {
                System.Console.WriteLine("WebMstService.getPageIsWebInfo start");
                string path = CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json";
                string pageIsWebInfoStr = FileSystem.FileSystemForKeyRireki.ReadJsonForRireki(path, "pageisweb");
                if (!string.IsNullOrEmpty(pageIsWebInfoStr))
                {
                    DataContractJsonSerializer json2 = new DataContractJsonSerializer(typeof(PageIsWebEntity));
                    using (System.IO.MemoryStream stream2 = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(pageIsWebInfoStr)))
                    {
                        Common.PageIsWebInfo = (PageIsWebEntity)json2.ReadObject(stream2);
                    }
                }
                if (Common.PageIsWebInfo == null)
                {
                    Common.PageIsWebInfo = WebMstService.getPageIsWebInfo(this);
                    if (Common.PageIsWebInfo != null)
                    {
                        FileSystem.KeyInfoEntity keyInfoEnt = new FileSystem.KeyInfoEntity();
                        keyInfoEnt.key = "pageisweb";
                        keyInfoEnt.info = Newtonsoft.Json.JsonConvert.SerializeObject(Common.PageIsWebInfo);
                        FileSystem.FileSystemForKeyRireki.WriteJsonForRireki(path, keyInfoEnt);
                    }
                }
                System.Console.WriteLine("WebMstService.getPageIsWebInfo end");
            }

            //起動画像を事前取得する
            if (Common.PageIsWebInfo != null)
            {
                // Each start image that has a URL is fetched in the background. isShowStatus
                // receives "1" when a download was started and "0" when the file was already on
                // disk.
                if (!string.IsNullOrEmpty(Common.PageIsWebInfo.startViewForMy.url))
                {
                    Common.PageIsWebInfo.startViewForMy.isShowStatus = DownloadStartPicFileByUrl(Common.PageIsWebInfo.startViewForMy.url,
                        "start_main_pic");
                }

                if (!string.IsNullOrEmpty(Common.PageIsWebInfo.startViewForOnlinev.url))
                {
                    Common.PageIsWebInfo.startViewForOnlinev.isShowStatus = DownloadStartPicFileByUrl(Common.PageIsWebInfo.startViewForOnlinev.url,
                        "start_logo_pic");
                }

                if (!string.IsNullOrEmpty(Common.PageIsWebInfo.startViewForOther.url))
                {
                    Common.PageIsWebInfo.startViewForOther.isShowStatus = DownloadStartPicFileByUrl(Common.PageIsWebInfo.startViewForOther.url,
                        "start_sale_pic");
                }
            }


            //初回起動のみに考慮
            if (string.IsNullOrEmpty(Common.Lang))
            {
                //言語未設定の場合、中国語をセット
                Common.Lang = "Zh";

                //言語情報更新
                FileSystem.FileSystemForUserInfo.WriteJsonForLang(CommonFileNameConst.JSON_PATH_USER, Common.Lang);
            }



            //ユーザ情報初期取得
            if (Common.UserInfoApp == null)
            {
                // User info is read from the file once. An empty entity is used when the file has
                // none, so UserInfoApp is non-null afterwards.
                Common.UserInfoApp = FileSystem.FileSystemForUserInfo.ReadJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER);

                if(Common.UserInfoApp == null)
                {
                    Common.UserInfoApp = new FileSystem.UserInfoEntity();
                }

            }

            try
            {
                // Location updates start once per process, and only for a logged-in user who
                // allowed location. Any exception here is ignored.
                if (Common.IsLogin &&  Common.IsAllowLocation && Common.LocManager == null)
                {
                    Common.LocManager = new LocationManager(this);
                    Common.LocManager.StartLocationUpdates();
                }
            }
            catch
            {

            }
           
            // Each call starts another polling loop; nothing here stops it.
            BackgroundThread();
        }

        /// <summary>
        /// Polls every 20 seconds on a worker thread for as long as no exception escapes. The first
        /// uncaught exception ends the loop for good.
        /// </summary>
        private async void BackgroundThread()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {

                try
                {
                    //お知らせ情報を定期的に取得する
                    while (true)
                    {
                        FileSystem.NotificationInfo notificationInfo = WebSetService.getNotification(null);
                        if (notificationInfo != null)
                        {
                            // Notification handling is marshalled to the UI thread. Errors there
                            // are swallowed and do not stop polling.
                            this.RunOnUiThread(() =>
                            {
                                try
                                {
                                    if (notificationInfo.listEntity != null && Common.IsAllowNotification)
                                    {
                                        foreach (FileSystem.NotificationEntity ent in notificationInfo.listEntity)
                                        {
                                            // Entries are pushed only while notifications are
                                            // allowed, but the received datetime is stored either
                                            // way.
                                            NotificationContent.PushNotificationContent(ent, this);
                                        }
                                    }

                                    NotificationContent.SetNotificationDt(notificationInfo.datetime);



                                }
                                catch
                                {

                                }
                            });
                        }

                        //ログイン状態かつ、GPS情報がある場合、GPSの情報を送信する
                        if(Common.IsLogin && Common.ListLocation != null && Common.ListLocation.Count>0)
                        {
                            // Location data is sent only for a logged-in user with at least one
                            // recorded location.
                            WebUserService.SetGPSInfoByUserId(null);
                        }


                        System.Threading.Thread.Sleep(20000);
                    }
                }
                catch (Exception)
                {
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// 起動画像ダウンロード
        /// </summary>
        /// <param name="url"></param>
        /// <param name="typePic"></param>
        /// <returns></returns>
        public string DownloadStartPicFileByUrl(string url, string typePic)
        {
            // "1" means a download was started and "0" that the file already existed. The value
            // says nothing about whether the download succeeds.
            string result = "1";

            //ディレクトリ存在チェックと、ファイル存在チェック
            string localPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + typePic;
            // Each image type has its own folder, named by typePic, holding a file named from the
            // URL.
            string fileName = CrossFunction.GetFileNameByUrl(url);
            string filePath = localPath + "/" + fileName;

            //ファイルが存在していない場合
            if (!System.IO.File.Exists(filePath))
            {
                if (!System.IO.Directory.Exists(localPath))
                {
                    System.IO.Directory.CreateDirectory(localPath);

                }
                else
                { 
                    // Before a new download, every file already in the folder is deleted, so one
                    // image per type is kept.
                    string[] files = System.IO.Directory.GetFiles(localPath);
                    for (int i = files.Length - 1; i >= 0; i--)
                    {
                        System.IO.File.Delete(files[i]);
                    }
                }

                WebClient myWebClient = new WebClient();
                myWebClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadClient_DownloadListCompleted);
                // The download runs asynchronously. The target path is passed as user state so the
                // completion handler can delete a partial file.
                myWebClient.DownloadFileAsync(new System.Uri(url), filePath, filePath);


            }
            else
            {
                result = "0";
            }

            return result;
        }

        /// <summary>
        /// Deletes the file on error or cancellation so the next start retries the download, and
        /// disposes the client in every case.
        /// </summary>
        private void downloadClient_DownloadListCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            //失敗・中断の場合、途中までのファイルを残さない（次回にダウンロードし直す）
            if (e.Error != null || e.Cancelled)
            {
                System.IO.File.Delete((string)e.UserState);
            }
            WebClient client = (WebClient)sender;
            if (client != null)
            {
                client.Dispose();
                client = null;
            }
        }

        /// <summary>
        /// Returns the local path of the cached image for this URL and type, or an empty string
        /// when the file is not on disk.
        /// </summary>
        public string GetStartPicFileExists(string url, string typePic)
        {
            string result = string.Empty;

            //ディレクトリ存在チェックと、ファイル存在チェック
            string filePath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + typePic + "/" + CrossFunction.GetFileNameByUrl(url); ;

            //ファイルが存在していた場合
            if (System.IO.File.Exists(filePath))
            {
                result = filePath;
            }
            return result;
        }
    }
}
