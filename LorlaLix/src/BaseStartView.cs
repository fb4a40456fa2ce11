using CommonTool;

using System;
using System.Collections.Generic;
using System.Web;

using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Newtonsoft.Json;


namespace LorlaLix {
    public class BaseStartView {

        /// <summary>
        /// Content view that holds the scroll view, the web view and the splash overlay; it sits
        /// below the title bar when there is one, otherwise it fills the controller view.
        /// </summary>
        protected MyView View;
        protected BaseController Controller;
        protected MyScrollView ScrollView;
        /// <summary>
        /// Stays null when the constructor gets an empty title, so the chgtitle action checks it
        /// before use.
        /// </summary>
        private MyLabel LabelTitle;
        /// <summary>
        /// Created in uiConfigForWeb and set back to null by PageCloseForWeb; PageBackForWeb uses
        /// null to mean there is no page to notify.
        /// </summary>
        public MyWebView resultView;
        /// <summary>
        /// Non-null until the first fromJsLoading call, which nulls it, so the splash handshake
        /// inside fromJsLoading runs at most once.
        /// </summary>
        private MyActivityIndicatorView indicatorView;
        private MyView startView;
        /// <summary>
        /// Set by the timer once the countdown has ended while the page is not yet loaded;
        /// fromJsLoading then removes the splash itself.
        /// </summary>
        private bool isCanCloseByTimer = false;
        /// <summary>
        /// Set by fromJsLoading when the page loads before the countdown ends; the timer then
        /// removes the splash on its next tick after the countdown.
        /// </summary>
        private bool isCanCloseByJs = false;
        /// <summary>
        /// Created in uiConfigForWeb; the readwords action uses it, so that action needs
        /// uiConfigForWeb to have run first.
        /// </summary>
        public Speech speech;

        /// <summary>
        /// Hides the activity toolbar if the layout has one, then stacks the title label and
        /// content view; the title height is ScreenWidth / 9, so on a 1080-pixel-wide screen the
        /// title is 120 pixels tall and the content view starts at y = 120 with its height reduced
        /// by 120.
        /// </summary>
        protected BaseStartView(BaseController controller, string titleText) {
            Controller = controller;
            View = new MyView(Controller);
            RelativeLayout toolbar = Controller.FindViewById<RelativeLayout>(Resource.Id.toolbar);
            if (toolbar != null) {
                toolbar.Visibility = ViewStates.Gone;
            }

            if (!string.IsNullOrEmpty(titleText)) {
                LabelTitle = new MyLabel(Controller, titleText);
                LabelTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
                LabelTitle.SetFrame(0f, 0, Common.ScreenWidth, Common.ScreenWidth / 9f);
                LabelTitle.SetTextAlignment(GravityFlags.Center);
                LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18f / 20);

                // The title is added to the controller's root view, not to View, so close() leaves
                // it in place.
                controller.View.AddView(LabelTitle);
                View.SetFrame(0f, Common.ScreenWidth / 9f, Common.ScreenWidth, Controller.View.LayoutParameters.Height - Common.ScreenWidth / 9f);
            } else {
                View.SetFrame(0, 0, Common.ScreenWidth, Controller.View.LayoutParameters.Height);
            }
            Controller.View.AddView(View);

            ScrollView = new MyScrollView(this.Controller, this.View);
            // The scroll view is shortened by the status bar height so its bottom is not hidden
            // under the screen edge.
            ScrollView.SetFrame(0, 0, Common.ScreenWidth, View.LayoutParameters.Height - Common.StatusBarHeight);
            View.AddSubview(ScrollView);

        }

        /// <summary>
        /// Only the children of View are removed; the title label and View itself stay in the
        /// controller's view.
        /// </summary>
        public void close() {
            View.RemoveAllViews();
        }

        /// <summary>
        /// Order matters: speech is created first because readwords uses it, and the web view
        /// client gets fromJsLoading as its callback before the URL is loaded, so the first load
        /// callback cannot be missed.
        /// </summary>
        public void uiConfigForWeb(string url) {

            speech = new Speech(Controller);
            speech.Start(string.Empty);

            MyView waitView = new MyView(Controller);
            // A zero-size view at the centre of View, passed to the web view client together with
            // the callback.
            waitView.SetFrame(View.LayoutParameters.Width / 2, View.LayoutParameters.Height / 2, 0f, 0f);
            indicatorView = new MyActivityIndicatorView(Controller, View);

            waitView.ClearBackgroundColor();
            View.AddSubview(waitView);

            resultView = new MyWebView(this.Controller);
            resultView.SetFrame(0, 0, (float)View.LayoutParameters.Width, (float)View.LayoutParameters.Height - Common.StatusBarHeight);
            resultView.SetMyWebViewClient(waitView, fromJsLoading);
            View.AddSubview(resultView);
            resultView.LoadUrl(url);
            // Back presses on the controller are routed to PageBackForWeb so the web page decides
            // what back means; the action_back URL clears this hook before calling OnBackPressed.
            Controller.setBackPressedByJs = PageBackForWeb;

            // 启动图片
            string imageUrl = Common.PageIsWebInfo.startViewForMy.url;
            // The splash overlay, its countdown timer and its buttons are only built when a start
            // image URL is configured; otherwise the page shows at once.
            if (!string.IsNullOrEmpty(imageUrl)) {
                startView = new MyView(Controller);
                startView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
                View.AddSubview(startView);

                MyImageView imageView = new MyImageView(Controller);
                imageView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
                startView.AddSubview(imageView);

                MyLabel skipLabel = new MyLabel(Controller);
                // The comma-separated title gives the countdown caption, the finished caption, the
                // waiting caption and the number of seconds; for example "A,B,C,5" shows "A" with
                // "(5)" below. With fewer than three parts the captions come from LANG, and with
                // fewer than four the countdown starts at 3.
                string[] listOfDetail = Common.PageIsWebInfo.startViewForMy.title.Split(",");
                // Placed near the top-right corner below the status bar, three INTERVAL wide,
                // leaving two INTERVAL of margin at the right edge.
                skipLabel.SetFrame((Common.ScreenWidth - 5 * CommonConst.INTERVAL), (Common.StatusBarHeight + CommonConst.INTERVAL), 3 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                skipLabel.SetBackgroundColor(Color.Gray);
                skipLabel.SetTextAlignment(GravityFlags.Center);
                skipLabel.SetTextFontSize(CommonConst.INTERVAL);
                skipLabel.SetMultiLines();

                // objData keeps the remaining seconds as a boxed int; the timer decrements it and
                // casts it back on every tick.
                skipLabel.objData = listOfDetail.Length >= 4 ? int.Parse(listOfDetail[3]) : 3;
                skipLabel.SetText((listOfDetail.Length >= 3 ? listOfDetail[0] : LANG.getString("LANG_LOADING_PIC")) + System.Environment.NewLine + "(" + skipLabel.objData?.ToString() + ")");
                skipLabel.SetTextColor(Color.White);
                skipLabel.SetTextFontSizeBold(CommonConst.INTERVAL * 10f / 20);
                skipLabel.SetBorderInfo(CommonConst.INTERVAL * 1f / 20, Color.Gray, CommonConst.INTERVAL * 5f/20);
                startView.AddSubview(skipLabel);

                // System.Timers.Timer raises Elapsed on a thread-pool thread, so every label
                // change and view removal below goes through RunOnUiThread.
                System.Timers.Timer t = new System.Timers.Timer();
                t.Interval = 1000;
                // Counts the ticks spent waiting for the page after the countdown has ended; the
                // timer stops waiting once this exceeds 2.
                int count = 0;
                t.Elapsed += (sender, arg) => {
                    if (skipLabel != null) {
                        // Starting from 3, ticks one to three show 2, 1 and 0, and the fourth tick
                        // drops to -1, which switches to the finished and waiting captions.
                        skipLabel.objData = (int)skipLabel.objData - 1;
                        if ((int)skipLabel.objData >= 0) {
                            Controller.RunOnUiThread(() => {
                                skipLabel.SetText((listOfDetail.Length >= 3 ? listOfDetail[0] : LANG.getString("LANG_LOADING_PIC")) + System.Environment.NewLine + "(" + skipLabel.objData?.ToString() + ")");
                            });
                        } else {
                            // After the countdown, if the page has already loaded, the timer
                            // closes itself and fades the splash out; otherwise it counts a tick
                            // and sets isCanCloseByTimer so fromJsLoading can do the removal. With
                            // the default of 3 seconds and a page that never loads, ticks four to
                            // six raise count to 3 and the seventh tick removes the splash.
                            Controller.RunOnUiThread(() => {
                                skipLabel.SetText((listOfDetail.Length >= 3 ? listOfDetail[1] : LANG.getString("LANG_LOADING_END")) + System.Environment.NewLine + (listOfDetail.Length >= 3 ? listOfDetail[2] : LANG.getString("LANG_LOADING_WAIT")));

                                // web页面是否加载
                                if (isCanCloseByJs || count > 2) {

                                    ((System.Timers.Timer)sender).Close();
                                    // 启动画面删除
                                    if (startView != null) {
                                        // Fades the whole overlay from opaque to transparent
                                        // before removing it, so the web view beneath shows
                                        // gradually.
                                        AlphaAnimation outAnimation = new AlphaAnimation(1.0f, 0.0f);
                                        outAnimation.Duration = 1000; // 动画的执行时间，单位为毫秒
                                        startView.StartAnimation(outAnimation);
                                        outAnimation.AnimationEnd += (s, e) => {
                                            // Detaches the overlay from its parent and clears the
                                            // field, so the other removal path in fromJsLoading
                                            // finds null and does not run again.
                                            startView.RemoveAllViews();
                                            ((MyView)startView.Parent).RemoveView(startView);
                                            startView = null;
                                        };
                                    }
                                } else {
                                    count++;
                                    isCanCloseByTimer = true;
                                }
                            });
                        }

                    }
                };
                t.Start();

                // When no file name comes back, or isShowStatus is "1", the image is loaded
                // asynchronously from the URL; otherwise the local file is decoded and scaled to
                // fit the view.
                string startPicName = Controller.GetStartPicFileExists(imageUrl, "start_main_pic");
                if (string.IsNullOrEmpty(startPicName) || Common.PageIsWebInfo.startViewForMy.isShowStatus.Equals("1")) {
                    BaseService.ShowUriPictureAsync(imageUrl, imageView, CommonConst.LOAD_TYPE_UIIMG);
                } else {
                    //获取Bitmap图片
                    Bitmap map = BitmapFactory.DecodeFile(startPicName);
                    imageView.SetImageBitmap(map);
                    imageView.SetBackgroundImageMode(ImageView.ScaleType.FitCenter);
                }

                string connectUrl = Common.PageIsWebInfo.startViewForOnlinev.url;
                if (!string.IsNullOrEmpty(connectUrl)) {
                    MyImageButton connectView = new MyImageButton(Controller);
                    // Centred horizontally near the bottom of the screen: 8 INTERVAL wide,
                    // starting 4 INTERVAL left of centre and 4 INTERVAL above the screen bottom.
                    connectView.SetFrame(Common.ScreenWidth / 2 - 4 * CommonConst.INTERVAL, (Common.ScreenHeight - 4 * CommonConst.INTERVAL), 8 * CommonConst.INTERVAL, 3 * CommonConst.INTERVAL);
                    // Added to the overlay rather than to View, so it fades and is removed
                    // together with the splash.
                    startView.AddSubview(connectView);

                    //获取Bitmap图片
                    string startPicFileName = Controller.GetStartPicFileExists(connectUrl, "start_logo_pic");
                    if (string.IsNullOrEmpty(startPicFileName) || Common.PageIsWebInfo.startViewForOnlinev.isShowStatus.Equals("1")) {
                        BaseService.ShowUriPictureAsync(connectUrl, connectView, CommonConst.LOAD_TYPE_UIBTN_MODE);
                    } else {
                        //获取Bitmap图片
                        Bitmap map = BitmapFactory.DecodeFile(startPicFileName);
                        connectView.SetImageBitmap(map);
                        connectView.SetBackgroundImageMode(ImageView.ScaleType.FitCenter);
                    }
                }

                // 其他启动图片读取设置
                string otherUrl = Common.PageIsWebInfo.startViewForOther.url;
                if (!string.IsNullOrEmpty(otherUrl)) {
                    MyImageButton otherView = new MyImageButton(Controller);
                    // Centred horizontally at three quarters of the screen height, 4 INTERVAL
                    // wide.
                    otherView.SetFrame(Common.ScreenWidth / 2 - 2 * CommonConst.INTERVAL, Common.ScreenHeight * 3f / 4, 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                    startView.AddSubview(otherView);
                    string otherPicName = Controller.GetStartPicFileExists(otherUrl, "start_sale_pic");
                    if (string.IsNullOrEmpty(otherPicName) || Common.PageIsWebInfo.startViewForOther.isShowStatus.Equals("1")) {
                        BaseService.ShowUriPictureAsync(otherUrl, otherView, CommonConst.LOAD_TYPE_UIBTN_MODE);
                    } else {
                        //获取Bitmap图片
                        Bitmap map = BitmapFactory.DecodeFile(otherPicName);
                        otherView.SetImageBitmap(map);
                        otherView.SetBackgroundImageMode(ImageView.ScaleType.FitCenter);
                    }

                    // 启动画面点击动作
                    otherView.Click += (object sender, EventArgs e) => {
                        // The tap opens the startViewForBookShop URL, not the URL the button image
                        // was loaded from.
                        BaseService.OpenNewURL(Controller, Common.PageIsWebInfo.startViewForBookShop.url);
                    };
                }
            }

        }

        /// <summary>
        /// Lets the web page handle the back press through WEB_COMMON.doBackPageByApp; nothing
        /// happens once PageCloseForWeb has nulled resultView.
        /// </summary>
        public void PageBackForWeb() {
            if(resultView != null) {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doBackPageByApp();");
                Console.Out.WriteLine("javascript:WEB_COMMON.doBackPageByApp();");
            }
        }

        public void fromJsLoading(string Url) {
            if(indicatorView != null) {
                indicatorView.StopAnimating();
                indicatorView = null;
                if (isCanCloseByTimer) {

                    // 启动画面删除
                    if (startView != null) {
                        AlphaAnimation outAnimation = new AlphaAnimation(1.0f, 0.0f);
                        outAnimation.Duration = 1000; // 动画的执行时间，单位为毫秒
                        startView.StartAnimation(outAnimation);
                        outAnimation.AnimationEnd += (sender, e) => {
                            startView.RemoveAllViews();
                            ((MyView)startView.Parent).RemoveView(startView);
                            startView = null;
                        };
                    }
                } else {
                    isCanCloseByJs = true;
                }
            }

            string Js = Url.ToString().Split("?")[0];
            if (Js.Equals("app://action_finish")) {

                Controller.ReturnToParent();

            }else if (Js.Equals("app://action_back")) {
                Controller.setBackPressedByJs = null;
                Controller.OnBackPressed();

            } else if (Js.Equals("app://action_connect")) {
                String jsInfo = Url.Substring("app://action_connect".Length + 1);
                string[] jsInfos = jsInfo.Split("=");
                
                if ("segue".Equals(jsInfos[0])) {
                    Controller.PerformSegue(jsInfos[1], Controller);

                } else if ("setvariable".Equals(jsInfos[0])) {
                    CommonFunction.setClassInfoByString(Controller, jsInfos[1], jsInfos[2]);

                } else if ("getvariable".Equals(jsInfos[0])) {
                    Object data = CommonFunction.getClassInfoByString(Controller, jsInfos[1]);
                    // Single quotes in the value are replaced by a typographic quote so they
                    // cannot end the JavaScript string literal; getmethod uses
                    // JavaScriptStringEncode for the same purpose.
                    string Js2 = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", jsInfos[1], data.ToString().Replace("'","’"));
                    resultView.EvaluateJavascript(Js2);
                    Console.Out.WriteLine(Js2);

                } else if ("setmethod".Equals(jsInfos[0])) {
                    // Method arguments arrive as one comma-separated field, for example
                    // "setmethod=Name=a,b" calls Name with "a" and "b".
                    string[] param = jsInfos[2].Split(",");
                    CommonFunction.setClassMethod(Controller, jsInfos[1], param);

                } else if ("getmethod".Equals(jsInfos[0])) {
                    string[] param = jsInfos[2].Split(",");
                    object returnObj = CommonFunction.getClassMethod(Controller, jsInfos[1], param);
                    string Js2 = string.Format("javascript:WEB_COMMON.doLinkPageByApp('{0}','{1}');", jsInfos[1], HttpUtility.JavaScriptStringEncode(returnObj.ToString()));
                    resultView.EvaluateJavascript(Js2);
                    Console.Out.WriteLine(Js2);

                } else if ("chgtitle".Equals(jsInfos[0])) {
                    if(LabelTitle != null) {
                        // The new title arrives URL-encoded, so spaces and non-ASCII text survive
                        // inside the URL.
                        LabelTitle.SetText(HttpUtility.UrlDecode(jsInfos[1]));
                    }

                } else if ("readwords".Equals(jsInfos[0])) {

                    // The first argument is the integer value of a TransLang member and the second
                    // is the text to read.
                    speech.SetTransLang((TransLang)int.Parse(jsInfos[1]));
                    speech.Start(jsInfos[2]);

                } else if ("settoolbar".Equals(jsInfos[0])) {

                    RelativeLayout toolbar = Controller.FindViewById<RelativeLayout>(Resource.Id.toolbar);
                    // The toolbar height is ScreenWidth / 7, so on a 1080-pixel-wide screen
                    // showing it shrinks the controller view and View by 154 pixels.
                    int toolbarHeight = (int)(Common.ScreenWidth / 7f);
                    if ("show".Equals(jsInfos[1])) {
                        toolbar.Visibility = ViewStates.Visible;
                        Controller.View.LayoutParameters.Height = (int)Common.ScreenHeight - toolbarHeight;
                        View.LayoutParameters.Height = (int)Common.ScreenHeight - toolbarHeight;
                        // When the toolbar is shown, the web view height also leaves out the
                        // status bar and a title-sized strip of ScreenWidth / 9.
                        resultView.LayoutParameters.Height = (int)(Common.ScreenHeight - Common.StatusBarHeight - Common.ScreenWidth / 9f);
                    } else {
                        toolbar.Visibility = ViewStates.Gone;
                        Controller.View.LayoutParameters.Height = (int)Common.ScreenHeight;
                        View.LayoutParameters.Height = (int)Common.ScreenHeight;
                        resultView.LayoutParameters.Height = (int)(Common.ScreenHeight - Common.StatusBarHeight);
                    }

                } else if ("openurl".Equals(jsInfos[0])) {

                    // The rest of jsInfo after "openurl=" is used instead of a split part, so a
                    // target URL that contains "=" in its query stays whole.
                    BaseService.OpenNewURL(Controller, jsInfo.Substring("openurl".Length + 1));

                }
            }
        }

        /// <summary>
        /// Runs a command given as "command__arg1__arg2..." with infos[0] selecting the branch; the
        /// fetch commands leave their results in Controller.ObjectData for a later getobjectdata
        /// call from GetMethodByJs. Every argument index a branch reads must be present in info.
        /// </summary>
        public void SetMethodByJs(string info) {
            string[] infos = info.Split("__");

            if ("bookmst".Equals(infos[0])) {

                // The book data is kept in ObjectData and is also cast back and added to this
                // user's history file, so getBookMastInfo has to return a BookMastInfoEntity.
                Controller.ObjectData = WebMstService.getBookMastInfo(Controller, infos[1], infos[2]);
                // 写入历史
                string jsonPath = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
                FileSystem.FileSystemForBookRireki.WriteJsonForRireki(jsonPath, Common.UserId, (FileSystem.BookMastInfoEntity)Controller.ObjectData);

            } else if ("bookrireki".Equals(infos[0])) {
                FileSystem.BookRirekiEntity bookInfo = new FileSystem.BookRirekiEntity();
                bookInfo.yqrCd = infos[1];
                // Name and title arrive URL-encoded; the code and picture fields are stored as
                // given.
                bookInfo.bookMei = HttpUtility.UrlDecode(infos[2]);
                bookInfo.title = HttpUtility.UrlDecode(infos[3]);
                bookInfo.bookPic = infos[4];
                // 写入历史
                string jsonPath = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
                FileSystem.FileSystemForRireki.WriteJsonForRireki(jsonPath, Common.UserId, bookInfo);

            } else if ("savekey".Equals(infos[0])) {
                FileSystem.KeyInfoEntity keyInfo = new FileSystem.KeyInfoEntity();
                keyInfo.key = infos[1];
                keyInfo.info = HttpUtility.UrlDecode(infos[2]);
                // 写入历史
                string jsonPath = CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json";
                // The key file path has no user id, so saved keys are shared by all users on the
                // device.
                FileSystem.FileSystemForKeyRireki.WriteJsonForRireki(jsonPath, keyInfo);

            } else if ("terminal".Equals(infos[0])) {
                // 设定端末情报
                WebUserService.setBaseTerminal(Controller, infos[1], CommonFunction.GetUUID(Controller),Common.ManufacturerName, Common.ModelType.ToString());

            } else if ("deletebook".Equals(infos[0])) {
                // 删除图书
                string jsonPath = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
                // Only infos[2] is passed to the removal; infos[1] is not read in this branch.
                FileSystem.FileSystemForBookRireki.RemoveJsonForRireki(jsonPath, infos[2]);
            } else if ("login".Equals(infos[0])) {
                // 保存登录信息
                Common.UserInfoApp = WebUserService.getUserInfo(Controller, infos[1], infos[2]);
                // The user info returned by the service replaces the shared Common.UserInfoApp
                // before it is written to the user file.
                FileSystem.FileSystemForUserInfo.WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);
            } else if ("logout".Equals(infos[0])) {
                // 注销登录信息
                Common.UserInfoApp = new FileSystem.UserInfoEntity();
                // Logging out writes a new, empty user entity over the stored user info.
                FileSystem.FileSystemForUserInfo.WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);
            } else if ("onlinev".Equals(infos[0])) {
                Controller.ObjectData = WebOnvService.getOnlinevGrpInfo(Controller, infos[1], infos[2]);
            } else if ("deleteonlinev".Equals(infos[0])) {
                string jsonPath = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";
                // The entry to remove is identified by the third, fourth and fifth fields.
                FileSystem.FileSystemForOnlinevRireki.RemoveJsonForRireki(jsonPath, infos[2], infos[3], infos[4]);
            } else if ("updateonlinev".Equals(infos[0])) {

                Controller.ObjectData = WebOnvService.getOnlinevDetailInfo(Controller, infos[1], infos[2], infos[3], infos[4]);
                // 写入历史
                string jsonPath = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";
                // As with bookmst, the fetched detail is cast back from ObjectData for the history
                // file, so the service has to return an OnlinevDetailEntity.
                FileSystem.FileSystemForOnlinevRireki.WriteJsonForRireki(jsonPath, Common.UserId, (FileSystem.OnlinevDetailEntity)Controller.ObjectData);

            }else if ("setlang".Equals(infos[0])) {
                Common.Lang = infos[1];
                FileSystem.FileSystemForUserInfo.WriteJsonForLang(CommonFileNameConst.JSON_PATH_USER, Common.Lang);

            } else if ("setnotification".Equals(infos[0])) {
                // Only "1" turns notifications on; any other value turns them off.
                Common.IsAllowNotification = infos[1] == "1" ? true : false;
                FileSystem.FileSystemForUserInfo.WriteJsonForAllowNotification(CommonFileNameConst.JSON_PATH_USER, Common.IsAllowNotification);
            } else if ("setfeedbackback".Equals(infos[0])) {
                Common.IsFeedbackOpen = infos[1] == "1" ? true : false;
                FileSystem.FileSystemForUserInfo.WriteJsonForFeedbackOpen(CommonFileNameConst.JSON_PATH_USER, Common.IsFeedbackOpen);

            } else if ("togrp".Equals(infos[0])) {
                // Each record overwrites ObjectData in turn, so only the last record remains, and
                // an empty list leaves ObjectData as it was.
                List<FileSystem.OnlinevGrpEntity> rtnRecords = WebOnvService.getOnlinevGrpInfoList(Controller, infos[1]);
                foreach (FileSystem.OnlinevGrpEntity result in rtnRecords) {
                    Controller.ObjectData = result;
                }
            } else if ("selecttools".Equals(infos[0])) {
                SetClickForRireki(infos[1]);

            } else if ("tohwk".Equals(infos[0])) {
                Controller.ObjectData = FileSystem.FileSystemForHomework.ReadJsonForHwkBookInfo(CommonFileNameConst.JSON_PATH_HOMEWORK);

            } else if ("settoolrireki".Equals(infos[0])) {
                FileSystem.ToolsEntity target = new FileSystem.ToolsEntity();
                target.toolIcon = infos[1];
                target.toolType = infos[2];
                target.toolName = infos[3];

                // Unlike selecttools, the icon, type and name come straight from the command
                // instead of the fixed table in SetClickForRireki.
                FileSystem.FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, target);
            }

            // A second, separate chain of commands; none of its names appear in the chain above,
            // so each command still runs at most one branch.
            if ("listbookinfo".Equals(infos[0])) {
                Controller.ObjectData = WebMstService.getBookListInfoByBookCd(Controller, infos[1], infos[2], HttpUtility.UrlDecode(infos[3]), infos[4]);
            }else if ("listonlinevinfo".Equals(infos[0])) {
                Controller.ObjectData = WebOnvService.getOnlinevDetailListInfo(Controller, infos[1], infos[2],string.Empty);
            }else if ("updatenotification".Equals(infos[0])) {
                // Runs only when exactly an id and a flag are given; the first notification with
                // that requestId gets its isRead flag, is put back at the same index and is
                // written to the notification file. With no match nothing changes.
                if (infos.Length == 3) {
                    FileSystem.NotificationEntity target = null;
                    for(int i = 0;i < Common.ListNotification.Count; i++) {
                        if (Common.ListNotification[i].requestId.Equals(infos[1])) {
                            target = Common.ListNotification[i];
                            target.isRead = infos[2].Equals("1") ? true : false;
                            Common.ListNotification.RemoveAt(i);
                            Common.ListNotification.Insert(i,target);
                            FileSystem.FileSystemForNotification.UpdateFromNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION, target);
                            break;
                        }
                    }
                }
            }else if ("deletenotification".Equals(infos[0])) {
                // The first notification with the given requestId is removed from the in-memory
                // list, and the file is updated only if one was found.
                FileSystem.NotificationEntity target = null;
                for (int i = 0; i < Common.ListNotification.Count; i++) {
                    if (Common.ListNotification[i].requestId.Equals(infos[1])) {
                        target = Common.ListNotification[i];
                        Common.ListNotification.RemoveAt(i);
                        break;
                    }
                }
                if(target!= null) {
                    FileSystem.FileSystemForNotification.DeleteFromNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION, target);
                }
            }
        }

        /// <summary>
        /// Returns JSON text for the requested data, or an empty string when the type is unknown or
        /// nothing is stored. gettools returns only the Rireki list, while gettoolrireki returns
        /// the whole tools content.
        /// </summary>
        public string GetMethodByJs(string info) {
            string result = string.Empty;
            string[] infos = info.Split("__");
            string type = infos[0];
            if (type.Equals("getobjectdata")) {
                if (Controller.ObjectData != null) {
                    result = JsonConvert.SerializeObject(Controller.ObjectData);
                }
            } else if (type.Equals("getkey")) {
                // The stored string for the key is returned as is, without JSON serialization.
                result = FileSystem.FileSystemForKeyRireki.ReadJsonForRireki(CommonFileNameConst.JSON_PATH_KEY_RIREKI + ".json",infos[1]);
            } else if (type.Equals("gettools")) {
                FileSystem.JsonToolsContent info2 = FileSystem.FileSystemForToolsRireki.ReadJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI);
                if(info2 != null) {
                    result = JsonConvert.SerializeObject(info2.Rireki);
                }
            } else if (type.Equals("getonlinev")) {
                string jsonPath = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";
                FileSystem.JsonOnlinevContent info2 = FileSystem.FileSystemForOnlinevRireki.ReadJsonForRireki(jsonPath);
                if (info2 != null) {
                    result = JsonConvert.SerializeObject(info2);
                }
            } else if (type.Equals("gettoolrireki")) {
                FileSystem.JsonToolsContent info2 = FileSystem.FileSystemForToolsRireki.ReadJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI);
                if (info2 != null) {
                    result = JsonConvert.SerializeObject(info2);
                }
            } else if (type.Equals("getrireki")) {
                string jsonPath = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
                FileSystem.JsonContent info2 = FileSystem.FileSystemForRireki.ReadJsonForRireki(jsonPath);
                if (info2 != null) {
                    result = JsonConvert.SerializeObject(info2);
                }
            } else if (type.Equals("getnotification")) {
                FileSystem.JsonNotiContent info2 = FileSystem.FileSystemForNotification.ReadJsonForNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION);
                if (info2 != null) {
                    result = JsonConvert.SerializeObject(info2.Rireki);
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a tool type into an icon resource and a localized name and records it in the tools
        /// history file. For a type that is not listed, the entity is written with its default
        /// field values.
        /// </summary>
        public void SetClickForRireki(String toolType) {

            FileSystem.ToolsEntity tool = new FileSystem.ToolsEntity();
            if (toolType.Equals("map")) {
                tool.toolIcon = Resource.Drawable.page_tools_map_normal;
                tool.toolType = "map";
                tool.toolName = LANG.getString("LANG_OTHER_TOMAP");
            } else if (toolType.Equals("dic")) {
                tool.toolIcon = Resource.Drawable.page_tools_dic_normal;
                tool.toolType = "dic";
                tool.toolName = LANG.getString("LANG_OTHER_TODIC");
            } else if (toolType.Equals("trans")) {
                tool.toolIcon = Resource.Drawable.page_tools_trans_normal;
                tool.toolType = "trans";
                tool.toolName = LANG.getString("LANG_OTHER_TOTRANS");
            } else if (toolType.Equals("12")) {
                tool.toolIcon = Resource.Drawable.page_tools_homework_normal;
                tool.toolType = "12";
                tool.toolName = LANG.getString("LANG_OTHER_HOMEWORK");
            } else if (toolType.Equals("recite")) {
                tool.toolIcon = Resource.Drawable.page_tools_recite_normal;
                tool.toolType = "recite";
                tool.toolName = LANG.getString("LANG_OTHER_RECITE");
            }

            FileSystem.FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, tool);
        }


        /// <summary>
        /// Tells the page it is closing before its storage is cleared and the view destroyed,
        /// because the view cannot run script after Destroy; nulling the field then turns
        /// PageBackForWeb into a no-op.
        /// </summary>
        public void PageCloseForWeb() {
            if (resultView != null) {
                resultView.EvaluateJavascript("javascript:WEB_COMMON.doClosePageByApp();");
                resultView.DeleteWebStorageData();
                resultView.Destroy();
                resultView = null;
            }
        }
    }
}
