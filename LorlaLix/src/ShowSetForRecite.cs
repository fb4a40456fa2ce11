/*
 * Builds the native page opened from the recite picture. It shows one recite group's picture, a
 * progress bar and four recite-mode buttons, and keeps a local history file in step with the web
 * service. When the page is configured as a web page, it loads that address, hooks the JS bridge
 * and stops there. Otherwise the constructor takes the group code from the controller data or from
 * the history file, resolves the group locally or fetches and stores the list, and hands off to
 * initForWebService. showGrpInfoToScreen creates the status labels and sets SelGrpInfo before
 * getDetailInfoByAsync, ShowStatusInfo or a button click reads them. The header button opens a
 * grid overlay, guarded by coverView, where choosing a group stores its code and rebuilds the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CommonTool;
using LorlaLix;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    /*
     * 点击朗读图片后，弹出的页面
     */
    public class ShowSetForRecite : BaseShowSet
    {
        /// <summary>
        /// Dimming overlay that holds the group grid; while it is non-null the grid cannot be
        /// opened again.
        /// </summary>
        private MyView coverView;

        private MyView BackgroundView { get; set; }

        /// <summary>
        /// Group list shared by the UI thread and the background tasks below; several of them
        /// replace it wholesale.
        /// </summary>
        private List<ReciteGrpEntity> grpInfoList { get; set; }

        /// <summary>
        /// Group currently on screen; read by ShowStatusInfo and grpBtn_Click.
        /// </summary>
        private ReciteGrpEntity SelGrpInfo { get; set; }

        private MyLabel lblStatusInfo { get; set; }

        /// <summary>
        /// Filled part of the progress bar; its width is set in proportion to completed texts.
        /// </summary>
        private MyLabel lblOverStatus { get; set; }

        /*
         * 初始化页面数据
         */
        public ShowSetForRecite(RelativeLayout view, BaseController controller, String title) : base(view, controller, title)
        {
            // 如果该页面已经采用外部地址，不进行原生操作
            if(!"0".Equals(Common.PageIsWebInfo.showSetForRecite.ispage))
            {
                // Web mode: the page content comes from the configured address and JS calls go
                // through the two delegates below.
                uiConfigForWeb(Common.PageIsWebInfo.showSetForRecite.url);

                Controller.setMethodByJs = this.SetMethodByJs;
                Controller.getMethodByJs = this.GetMethodByJs;
                return;
            }

            // 初始化页面内容
            uiConfig();

            // 获取课群编码
            String grpCd = JsonConvert.DeserializeObject<String>(Controller.ObjectData != null ? Controller.ObjectData.ToString() : String.Empty);
            if (String.IsNullOrEmpty(grpCd))
            {
                // No code was passed, so fall back to the group code last stored in the history
                // file.
                JsonReciteContent content = FileSystemForReciteRireki.ReadJsonForReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI);
                grpCd = content == null ? null : content.ReciteGrpCd;
            }

            // 没有课群历史
            if (String.IsNullOrEmpty(grpCd))
            {
                // No group is known, so initForWebService is given null and resolves a group
                // itself.
                initForWebService(null);
            }
            else
            {
                // 获取课群信息
                ReciteGrpEntity grpInfo = FileSystemForReciteRireki.GetReciteGrpInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, grpCd);
                // The code is known but the group is not in the history file, so the list is
                // fetched off the UI thread and stored before the group is looked up again.
                if (grpInfo == null)
                {
                    // 显示加载中的图标
                    MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

                    Task.Run(() => {
                        grpInfoList = WebHwkService.getReciteGrpList(Controller);

                        if (grpInfoList != null)
                        {
                            // Each fetched group is written to the history file from last to
                            // first, so the first list entry is the last one written.
                            for (int i = grpInfoList.Count - 1; i >= 0; i--)
                            {
                                ReciteGrpEntity item = grpInfoList[i];
                                FileSystemForReciteRireki.WriteJsonForReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, item);
                            }

                            // View changes must happen on the UI thread, so the lookup and page
                            // build are posted back to it.
                            Controller.RunOnUiThread(() => {
                                // 隐藏显示加载图标，并且获取课群信息
                                indicatorView.StopAnimating();
                                // The group is read back from the file just written, so it carries
                                // the stored form of its data.
                                ReciteGrpEntity item = FileSystemForReciteRireki.GetReciteGrpInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, grpCd);
                                initForWebService(item);
                            });
                            // Return here so the no-data label below is only built when the fetch
                            // returned no list.
                            return;
                        }

                        // The fetch returned no list: stop the spinner and show a centred no-data
                        // message.
                        Controller.RunOnUiThread(() => {
                            indicatorView.StopAnimating();
                            MyLabel noInfoLabel = new MyLabel(controller, LANG.getString("LANG_TITLE_DETAIL_NO_DATA"));
                            noInfoLabel.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                            noInfoLabel.SetFrame(CommonConst.INTERVAL, View.LayoutParameters.Height / 2 - 3 * CommonConst.INTERVAL, View.LayoutParameters.Width - CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
                            noInfoLabel.SetTextAlignment(GravityFlags.Center);
                            View.AddSubview(noInfoLabel);
                        });
                    });
                }
                else
                {
                    initForWebService(grpInfo);
                }
            }
        }

        /*
         * UI配置
         */
        private void uiConfig()
        {
            // 获取之前的数据
            JsonReciteContent rireki = FileSystemForReciteRireki.ReadJsonForReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI);
            // History with fewer than two groups counts as no list, e.g. a single stored group
            // leaves grpInfoList null, so initForWebService fetches from the server.
            grpInfoList = (rireki == null || rireki.Rireki == null || rireki.Rireki.Count < 2) ? null : rireki.Rireki;

            // 背景UI相关/左上角按钮
            BackgroundView = new MyView(Controller, true, Resource.Mipmap.niannian_bg);
            BackgroundView.ClearBackgroundColor();
            // The background view fills the page and is the parent for all group widgets added
            // later.
            BackgroundView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);
            View.AddSubview(BackgroundView);

            MyButton prePageBtn = new MyButton(Controller);
            // With a screen width of 1600 and INTERVAL 20, the button is 160 square at x 1420 and
            // the icon is 100 square at x 1480, y 30, so both end 20 from the right edge.
            float logoWidth = Common.ScreenWidth / 16;
            prePageBtn.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL - Common.ScreenWidth / 10, 0, Common.ScreenWidth / 10, Common.ScreenWidth / 10);
            // Each tap fetches the full group list again and opens the selection grid with it,
            // without writing to history.
            prePageBtn.Click += (a, e) => {
                // 显示加载中的图标
                MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

                Task.Run(() => {
                    grpInfoList = WebHwkService.getReciteGrpList(Controller);

                    Controller.RunOnUiThread(() => {
                        // 隐藏显示加载图标，并且获取课群信息
                        indicatorView.StopAnimating();
                        showReciteListInfoToScreen(View, grpInfoList);
                    });
                });
            };
            prePageBtn.ClearBackgroundColor();

            MyImageView logoImage = new MyImageView(Controller);
            logoImage.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL - logoWidth, (Common.ScreenWidth / 10 - logoWidth) / 2, logoWidth, logoWidth);
            logoImage.ClearBackgroundColor();
            logoImage.SetBackgroundResource(Resource.Mipmap.change_other10);
            HeadView.AddSubview(logoImage);

            // The button is added after the logo, so it lies on top of it.
            HeadView.AddSubview(prePageBtn);
        }

        /// <summary>
        /// With no cached list, this fetches the list, stores it and opens the selection grid.
        /// Otherwise it shows the given group, or the last stored group when none is given, and
        /// then checks in the background whether the cached groups and details have changed on the
        /// server.
        /// </summary>
        public void initForWebService(ReciteGrpEntity grpEntity)
        {
            // 没有课群信息
            if (grpInfoList == null)
            {
                // 显示加载中的图标
                MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

                // 获取课群信息
                Task.Run(() => {
                    grpInfoList = WebHwkService.getReciteGrpList(Controller);

                    Controller.RunOnUiThread(() => {
                        // 隐藏显示加载图标，并且获取课群信息
                        indicatorView.StopAnimating();
                        // A local copy is taken so the loop and the grid use one list even if
                        // grpInfoList is replaced later.
                        List<ReciteGrpEntity> list = grpInfoList;
                        if (list != null)
                        {
                            for (int i = list.Count - 1; i >= 0; i--)
                            {
                                ReciteGrpEntity item = list[i];
                                FileSystemForReciteRireki.WriteJsonForReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, item);
                            }

                            // 从新arrange历史信息
                            showReciteListInfoToScreen(View, list);
                        }
                        else
                        {
                            // Shown when the server returned no list at all.
                            MyLabel noInfoLabel = new MyLabel(Controller, LANG.getString("LANG_TITLE_DETAIL_NO_DATA"));
                            noInfoLabel.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                            noInfoLabel.SetFrame(CommonConst.INTERVAL, View.LayoutParameters.Height / 2 - 3 * CommonConst.INTERVAL, View.LayoutParameters.Width - CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
                            noInfoLabel.SetTextAlignment(GravityFlags.Center);
                            View.AddSubview(noInfoLabel);
                        }
                    });
                });
            }
            else
            {
                // 没有传递课群信息，获取上次的课群信息
                if (grpEntity == null)
                {
                    // 获取课群Cd
                    String grpCd = FileSystemForReciteRireki.GetReciteGrpCd(CommonFileNameConst.JSON_PATH_RECITE_RIREKI);
                    // 获取课群信息
                    grpEntity = FileSystemForReciteRireki.GetReciteGrpInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, grpCd);
                }

                // 没有课群信息
                if (grpEntity == null)
                {
                    // No group could be resolved from the history file.
                    MyLabel noInfoLabel = new MyLabel(Controller, LANG.getString("LANG_TITLE_DETAIL_NO_DATA"));
                    noInfoLabel.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                    noInfoLabel.SetFrame(CommonConst.INTERVAL, View.LayoutParameters.Height / 2 - 3 * CommonConst.INTERVAL, View.LayoutParameters.Width - CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
                    noInfoLabel.SetTextAlignment(GravityFlags.Center);
                    View.AddSubview(noInfoLabel);
                }
                else
                {
                    // Local copy captured by the background task below.
                    ReciteGrpEntity entity = grpEntity;
                    // 显示当前课群
                    showGrpInfoToScreen(entity);

                    // 更新历史信息
                    Task.Run(() => {
                        // 课群数量
                        int grpCount = WebHwkService.getReciteGrpListCount(Controller);
                        // A change in the server's group count triggers a full refetch;
                        // ClearOldReciteRireki is given the new list before each group is written
                        // again.
                        if (grpInfoList.Count != grpCount)
                        {
                            grpInfoList = WebHwkService.getReciteGrpList(Controller);
                            if (grpInfoList != null)
                            {
                                FileSystemForReciteRireki.ClearOldReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, grpInfoList);

                                foreach (ReciteGrpEntity item in grpInfoList)
                                {
                                    FileSystemForReciteRireki.WriteJsonForReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, item);
                                }
                            }
                        }

                        // When detailInfo is null the lifted comparison int != null is true, so
                        // details are always refetched for a group that has none cached.
                        int detailCount = WebHwkService.getReciteDetailInfoListCount(Controller, entity.countyCd, entity.onlineGrpCd);
                        if (detailCount != entity.detailInfo?.Count)
                        {
                            grpInfoList = WebHwkService.getReciteGrpList(Controller);

                            // 全量写入课群列表
                            if (grpInfoList != null)
                            {
                                foreach (ReciteGrpEntity item in grpInfoList)
                                {
                                    // Only the entry for the group on screen is rewritten, matched
                                    // on both county code and online group code.
                                    if(item.countyCd.Equals(entity.countyCd) &&
                                        item.onlineGrpCd.Equals(entity.onlineGrpCd))
                                    {
                                        FileSystemForReciteRireki.WriteJsonForReciteRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, item);
                                    }
                                }
                            }

                            // 全量写入课群Detail信息
                            List<ReciteDetailEntity> detailList = WebHwkService.getReciteDetailInfoList(
                                Controller,
                                entity.countyCd,
                                entity.onlineGrpCd);
                            if(detailList != null)
                            {
                                // Stores the freshly fetched detail list for the group on screen
                                // in the history file.
                                FileSystemForReciteRireki.WriteJsonForReciteDetailRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, entity, detailList);
                            }
                        }
                    });
                }
            }
        }

        /*
         * 获取详细信息(异步)
         */
        private void getDetailInfoByAsync(ReciteGrpEntity grpInfo)
        {
            // Details are fetched only when none are cached; with cached details the progress is
            // computed from the history file instead.
            if (grpInfo.detailInfo == null || grpInfo.detailInfo.Count == 0)
            {
                Task.Run(() => {
                    // Assigned on the background thread straight onto the shared group object.
                    grpInfo.detailInfo = WebHwkService.getReciteDetailInfoList(Controller, grpInfo.countyCd, grpInfo.onlineGrpCd);

                    Controller.RunOnUiThread(delegate () {
                        if (grpInfo.detailInfo != null)
                        {
                            // This overload is keyed by the online group code, not by the entity.
                            FileSystemForReciteRireki.WriteJsonForReciteDetailRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, grpInfo.onlineGrpCd, grpInfo.detailInfo);

                            // 设置文件状态信息
                            lblStatusInfo.SetText(string.Format(LANG.getString("LANG_RECITE_STS_INFO"), grpInfo.detailInfo.Count, 0, 0f));
                            lblOverStatus.SetFrameWidth(0);
                        }
                    });
                });
            }
            else
            {
                // Cached details are present, so progress is worked out from the stored completion
                // flags.
                ShowStatusInfo();
            }
        }

        /*
         * 显示课题集的状态信息
         */
        public void ShowStatusInfo()
        {
            // 获取课群信息
            this.SelGrpInfo = FileSystemForReciteRireki.GetReciteGrpInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, this.SelGrpInfo.onlineGrpCd);

            int completeCount = 0;
            if (this.SelGrpInfo == null || this.SelGrpInfo.detailInfo == null)
            {
                return;
            }

            // 计算已经阅读完的课文数量
            foreach (ReciteDetailEntity item in this.SelGrpInfo.detailInfo)
            {
                // A reciteKbn of "1" marks a text as completed.
                if ("1".Equals(item.reciteKbn))
                {
                    completeCount++;
                }
            }

            // 设置文件状态信息
            lblStatusInfo.SetText(string.Format(LANG.getString("LANG_RECITE_STS_INFO"), this.SelGrpInfo.detailInfo.Count, completeCount, Math.Round((double)((float)completeCount / (float)this.SelGrpInfo.detailInfo.Count), 2) * 100.0));
            // Bar width is the completed share of the 5/7-screen track, e.g. screen 1400 with 1 of
            // 4 complete gives 1000 * 1 / 4 = 250.
            lblOverStatus.SetFrameWidth((int)(Common.ScreenWidth * 5f / 7f * completeCount / this.SelGrpInfo.detailInfo.Count));
        }

        /*
         * 显示当前课群
         */
        private void showGrpInfoToScreen(ReciteGrpEntity grpInfo)
        {
            // 设置头部标题
            SetTitleText(grpInfo.title);

            // Outer circle is 7 INTERVAL wide with a white ring drawn as its border.
            float width = CommonConst.INTERVAL * 7;
            MyImageView photoBackgroundImage = new MyImageView(Controller);
            photoBackgroundImage.ClearBackgroundColor();
            photoBackgroundImage.SetFrame((Common.ScreenWidth - width) / 2, CommonConst.INTERVAL * 2, width, width);
            photoBackgroundImage.SetBorderInfo(CommonConst.INTERVAL * 4 / 20, Android.Graphics.Color.White, width / 2);
            BackgroundView.AddSubview(photoBackgroundImage);

            // The photo is shrunk by 2/20 INTERVAL on each side and offset by the same amount from
            // the top, e.g. INTERVAL 20 gives 140 outer, 136 inner, offset 2.
            width -= 2 * CommonConst.INTERVAL * 2 / 20;
            MyImageView photoImage = new MyImageView(Controller);
            photoImage.ClearBackgroundColor();
            photoImage.SetFrame((Common.ScreenWidth - width) / 2, CommonConst.INTERVAL * 2 + CommonConst.INTERVAL * 2 / 20, width, width);
            BaseService.ShowUriPictureAsync(grpInfo.onlineGrpPic, photoImage, CommonConst.LOAD_TYPE_UIIMG);
            photoImage.CreateCircle(width, width);
            BackgroundView.AddSubview(photoImage);

            MyLabel statusLabel1 = new MyLabel(Controller);
            statusLabel1.SetBackgroundColor(Android.Graphics.Color.Argb(85, 255, 255, 255));
            // Translucent track spanning 5/7 of the screen from x = 1/7, placed below the photo.
            statusLabel1.SetFrame(Common.ScreenWidth / 7, width + 3 * CommonConst.INTERVAL, Common.ScreenWidth * 5 / 7, CommonConst.INTERVAL * 5 / 20);
            statusLabel1.SetBorderInfo(0, Android.Graphics.Color.White, CommonConst.INTERVAL * 2 / 20);
            BackgroundView.AddSubview(statusLabel1);

            lblOverStatus = new MyLabel(Controller);
            lblOverStatus.SetBackgroundColor(Android.Graphics.Color.Argb(170, 8, 156, 241));
            // Starts at 2/7 of the screen until the status code sets its real width.
            lblOverStatus.SetFrame(Common.ScreenWidth / 7, width + 3 * CommonConst.INTERVAL, Common.ScreenWidth * 2 / 7, CommonConst.INTERVAL * 5 / 20);
            lblOverStatus.SetBorderInfo(0, Android.Graphics.Color.White, CommonConst.INTERVAL * 3 / 20);
            BackgroundView.AddSubview(lblOverStatus);

            lblStatusInfo = new MyLabel(Controller);
            lblStatusInfo.ClearBackgroundColor();
            lblStatusInfo.SetFrame(Common.ScreenWidth / 7, (float)(width + 3.5 * CommonConst.INTERVAL), Common.ScreenWidth * 5 / 7, CommonConst.INTERVAL);
            BackgroundView.AddSubview(lblStatusInfo);
            lblStatusInfo.SetTextAlignment(GravityFlags.Center);
            // Placeholder until getDetailInfoByAsync or ShowStatusInfo replaces the text.
            lblStatusInfo.SetText(string.Format("Loading..."));
            lblStatusInfo.SetTextColor(Android.Graphics.Color.Rgb(228, 228, 228));
            lblStatusInfo.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);

            // Must be set before the buttons can be tapped and before getDetailInfoByAsync runs,
            // since both read it.
            this.SelGrpInfo = grpInfo;

            // 添加按钮
            int i = 0;
            // Each button carries its mode string in objData; grpBtn_Click passes it on as the
            // controller's ScreenMode.
            addOtherToolToScreen(i, Resource.Mipmap.change_3, LANG.getString("LANG_RECITE_JUN"), "recite_jun", Android.Graphics.Color.Rgb(128, 0, 255));
            i ++;

            addOtherToolToScreen(i, Resource.Mipmap.change_2, LANG.getString("LANG_RECITE_RANDOM"), "recite_random", Android.Graphics.Color.Rgb(0, 0, 255));
            i ++;

            addOtherToolToScreen(i, Resource.Mipmap.change_1, LANG.getString("LANG_RECITE_UNFINISH"), "recite_unfinish", Android.Graphics.Color.Purple);
            i ++;

            addOtherToolToScreen(i, Resource.Mipmap.change_4, LANG.getString("LANG_RECITE_SETTLED"), "recite_settled", Android.Graphics.Color.Rgb(160, 0, 0));
            i ++;

            // 统计课群信息
            getDetailInfoByAsync(grpInfo);
        }

        /*
         * 增加背诵选项到画面
         */
        private void addOtherToolToScreen(int count, int pic, String name, object entity, Android.Graphics.Color color)
        {
            // Each button is a tenth of the screen height minus INTERVAL, e.g. height 2000 and
            // INTERVAL 20 give 180, and the four stack from mid-screen with a step of 190.
            float rireBtnHeight = Common.ScreenHeight / 2f / 5f - CommonConst.INTERVAL;
            float rireBtnLogoHeight = rireBtnHeight;
            MyButton rireBtn = new MyButton(Controller, BackgroundView);
            rireBtn.SetBackgroundColor(color);
            // Corner radius of half the height makes the button ends fully rounded.
            rireBtn.SetBorderInfo(0, Android.Graphics.Color.DarkGray, rireBtnHeight / 2);
            rireBtn.objData = entity;
            rireBtn.SetFrame(Common.ScreenWidth / 4f, Common.ScreenHeight / 2f + count * (rireBtnHeight + CommonConst.INTERVAL / 2), Common.ScreenWidth / 2f, rireBtnHeight);
            rireBtn.Click += new System.EventHandler(grpBtn_Click);
            BackgroundView.AddSubview(rireBtn);

            // 添加图标
            MyImageView rireLogoImage = new MyImageView(Controller);
            // Icon square inset by 3/20 INTERVAL on each side within the button's left end.
            rireLogoImage.SetFrame(CommonConst.INTERVAL * 3 / 20, CommonConst.INTERVAL * 3 / 20, rireBtnLogoHeight - CommonConst.INTERVAL * 6 / 20, rireBtnHeight - CommonConst.INTERVAL * 6 / 20);
            rireLogoImage.SetImageFromFile(pic);
            rireBtn.AddSubview(rireLogoImage);

            // 添加语言说明
            MyLabel rireLabel = new MyLabel(Controller);
            rireLabel.SetText(name);
            rireLabel.SetTextColor(Android.Graphics.Color.White);
            rireLabel.SetTextFontSize(CommonConst.INTERVAL * 16 / 20);
            // The label starts just right of the icon and takes the rest of the half-screen button
            // width.
            rireLabel.SetFrame(CommonConst.INTERVAL * 6 / 20 + rireBtnLogoHeight, 0, Common.ScreenWidth / 2f - (CommonConst.INTERVAL * 6 / 20 + rireBtnLogoHeight), rireBtnHeight);
            rireBtn.AddSubview(rireLabel);
        }

        /*
         * 按钮事件
         */
        void grpBtn_Click(object sender, System.EventArgs e)
        {
            // 课群没有数据
            if (this.SelGrpInfo.detailInfo == null)
            {
                MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MSG_RECITE_LOADING"), "OK");
                return;
            }
            // 没有课文情况
            else if (this.SelGrpInfo.detailInfo.Count == 0)
            {
                // The group has no texts.
                MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MSG_RECITE_LOADING"), "OK");
                return;
            }

            // 进入课文列表
            MyButton selBtn = (MyButton)sender;
            // One of the mode strings set in addOtherToolToScreen.
            String selMode = (String)selBtn.objData;

            // 清理掉详细课文数据
            this.SelGrpInfo.detailInfo = null;

            // 跳转页面
            this.Controller.ObjectData = this.SelGrpInfo;
            this.Controller.ScreenMode = selMode;
            // The group and mode travel to the next screen through ObjectData and ScreenMode.
            this.Controller.PerformSegue("to_set_detail", this.Controller);
        }

        /*
         * 页面展示读写课群
         */
        private void showReciteListInfoToScreen(MyView ParentView, List<ReciteGrpEntity> listBookInfo)
        {
            // Stops a second grid from being stacked while one is open; the close and item
            // handlers reset coverView.
            if (this.coverView != null)
            {
                return;
            }

            // 阴影
            this.coverView = new MyView(Controller);
            this.coverView.SetFrame(0, 0, ParentView.LayoutParameters.Width, ParentView.LayoutParameters.Height);
            // Half-transparent black covering the whole parent.
            this.coverView.SetBackgroundColor(Android.Graphics.Color.Argb(125, 0, 0, 0));
            ParentView.AddSubview(this.coverView);

            MyView allView = new MyView(Controller);
            allView.SetFrame(CommonConst.INTERVAL, 2 * CommonConst.INTERVAL, Common.ScreenWidth - 2 * CommonConst.INTERVAL, ParentView.LayoutParameters.Height - 4 * CommonConst.INTERVAL);
            allView.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, CommonConst.INTERVAL / 2);
            allView.SetBackgroundColor(Android.Graphics.Color.White);
            this.coverView.AddSubview(allView);

            // title部分
            MyView titleView = new MyView(Controller, true, Resource.Mipmap.niannian_title);
            titleView.SetFrame(0, 0, allView.LayoutParameters.Width, 2 * CommonConst.INTERVAL);
            allView.AddSubview(titleView);

            MyButton closeBtn = new MyButton(this.Controller);
            closeBtn.ClearBackgroundColor();
            closeBtn.SetBackgroundImage(Resource.Mipmap.excute_close);
            // Close button sits one INTERVAL square near the right end of the title bar.
            closeBtn.SetFrame(allView.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL / 2, CommonConst.INTERVAL, CommonConst.INTERVAL);

            closeBtn.Click += (a, e) => {
                // Clearing coverView lets the grid be opened again.
                this.Controller.SubViewClose(this.coverView);
                this.coverView = null;
            };
            titleView.AddSubview(closeBtn);

            // 列表部分
            MyScrollView tableView = new MyScrollView(Controller, allView);
            tableView.SetFrame(0, 2 * CommonConst.INTERVAL, allView.LayoutParameters.Width, allView.LayoutParameters.Height);
            allView.AddSubview(tableView);
            tableView.SetBackgroundResource(Resource.Mipmap.niannian_list_bg);

            MyView tableRightView = null;
            MyView tableContent = null;

            // Rows are a third of the panel width tall and hold three groups each.
            float everyTrItemHeight = allView.LayoutParameters.Width / 3;
            if(listBookInfo != null)
            {
                tableContent = new MyView(Controller);
                tableContent.ClearBackgroundColor();
                // Content height is the larger of the scroll height and (count / 3 + 1) rows, plus
                // 2 INTERVAL, e.g. 7 groups give 3 rows and 6 groups also give 3 rows.
                tableContent.SetFrame(0, 0, tableView.LayoutParameters.Width, 
                    ((((listBookInfo.Count) / 3) + 1) * everyTrItemHeight < tableView.LayoutParameters.Height ? tableView.LayoutParameters.Height : (((listBookInfo.Count) / 3) + 1) * everyTrItemHeight) + 2 * CommonConst.INTERVAL);
                tableView.AddSubview(tableContent);

                for (int i = 0; i < listBookInfo.Count; i++)
                {
                    // A new row view starts at every third item, e.g. item 4 falls in row 1 at y =
                    // one row height, column 1.
                    if (i % 3 == 0)
                    {
                        tableRightView = new MyView(Controller);
                        tableRightView.SetFrame(0, i / 3 * everyTrItemHeight, tableView.LayoutParameters.Width, everyTrItemHeight);
                        tableRightView.SetBackgroundResource(Resource.Mipmap.niannian_list_bg);
                        tableView.AddSubview(tableRightView);
                    }

                    addRecommendGrpInfoToScreen(tableRightView, i, listBookInfo[i]);
                }
            }
        }

        /*
         * 增加单行信息到课文列表
         */
        private void addRecommendGrpInfoToScreen(MyView bookShelfView, int i, ReciteGrpEntity entity)
        {
            // Column width is a third of the row; the item is a column width minus INTERVAL, and
            // 2/3 of that is passed as its width, so it is taller than it is wide.
            float rightTableTrWidth = bookShelfView.LayoutParameters.Width / 3;
            float rightTableTrItemWidth = rightTableTrWidth - CommonConst.INTERVAL;
            float rightTableTrItemHeight = (rightTableTrItemWidth * 2 / 3);
            int rightTableTrFooterHeight = (int)(CommonConst.INTERVAL / 2);
            int n = i % 3;

            MyButton itemBtn = new MyButton(Controller);
            itemBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray, 0);
            itemBtn.objData = entity;
            itemBtn.SetBackgroundImage(Resource.Mipmap.no_photo2);
            BaseService.ShowUriPictureAsync(entity.onlineGrpPic, itemBtn, CommonConst.LOAD_TYPE_UIBTN);
            // E.g. a row 900 wide with INTERVAL 20 gives a column of 300, an item 186.67 wide and
            // 280 tall at x = 56.67 + n * 300, y = 10.
            itemBtn.SetFrame((bookShelfView.LayoutParameters.Width / 3 - rightTableTrItemHeight) / 2 + n * (bookShelfView.LayoutParameters.Width / 3), rightTableTrWidth - rightTableTrItemWidth - CommonConst.INTERVAL / 2, rightTableTrItemHeight, rightTableTrItemWidth);

            // 点击事件
            itemBtn.Click += (a, e) => {

                // Stores the chosen code in the history file, where GetReciteGrpCd reads it later.
                FileSystemForReciteRireki.SetReciteGrpCd(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, entity.onlineGrpCd);

                this.Controller.SubViewClose(this.coverView);
                this.coverView = null;

                // The page is cleared and rebuilt; uiConfig also reloads grpInfoList from history
                // before the chosen group is redrawn.
                View.RemoveAllViews();
                uiConfig();

                // 获取课群信息
                entity = FileSystemForReciteRireki.GetReciteGrpInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, entity.onlineGrpCd);
                // 重新获取详细页面
                this.showGrpInfoToScreen(entity);
            };

            bookShelfView.AddSubview(itemBtn);

            MyLabel headLbl = new MyLabel(Controller);
            headLbl.SetText(entity.title);
            headLbl.SetTextColor(Android.Graphics.Color.White);
            headLbl.SetTextFontSize(CommonConst.INTERVAL * 7 / 20);

            headLbl.SetTextAlignment(GravityFlags.Center);
            // Title strip sits along the bottom of the row, centred in column n.
            headLbl.SetFrame(n * (bookShelfView.LayoutParameters.Width / 3), bookShelfView.LayoutParameters.Height - rightTableTrFooterHeight, bookShelfView.LayoutParameters.Width / 3, rightTableTrFooterHeight);
            bookShelfView.AddSubview(headLbl);
        }
    }
}
