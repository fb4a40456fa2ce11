/*
 * Runs a word-recitation screen for one group of words. It shows one word card at a time, lets the
 * user step through the group and mark each word with status "2" or "1", and can overlay a
 * scrolling progress list and a section chooser. The group arrives as JSON in
 * Controller.ObjectData. Its word list is read from the local history file, or fetched from the
 * web service when that file has none. StartMode decides which words qualify and where each mode
 * resumes: "recite_unfinish" keeps only status "2", "recite_settled" only status "1", and
 * "recite_random" walks a shuffled copy. GrpEntity.detailInfo, the per-mode review words, the
 * posOf* window fields and coverBtn.Enabled form state shared by the card view, the list overlay
 * and its background drawing task. uiConfig must run before any card is shown, because
 * showReciteDetailInfo draws into ReciteDetailView and LblSection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Widget;
using FileSystem;
using Java.Lang;
using CommonTool;
using DSBForForm;
using Android.Views.InputMethods;
using Android.Views;
using Newtonsoft.Json;
using Android.Runtime;
using System.Threading.Tasks;

namespace LorlaLix
{
    /// <summary>
    /// Screen built on BaseShowSetDetail. The base class supplies View, HeadView, Controller and
    /// SetTitleText, which every method here draws into or calls.
    /// </summary>
    public class ShowSetDetailForRecite : BaseShowSetDetail
    {
        // 封面
        private MyView coverBtn;

        // 背景
        private MyView coverView;

        // 参考对话框
        private MyView DicRirekiView {get; set;}

        // 词典类型
        private MyView DicTypeView {get; set;}

        // 参考对话框
        private MyScrollView ReciteDetailView;

        /// <summary>
        /// Group being recited. Its detailInfo list carries each word's status in reciteKbn and is
        /// changed in place by the buttons. Its reviewWordFor* fields hold the word each mode
        /// resumes from.
        /// </summary>
        private ReciteGrpEntity GrpEntity { get; set; }

        //参考的起始模式
        private string StartMode { get; set; }

        //乱策模式
        private List<ReciteDetailEntity> RandomDetailInfo { get; set; }

        // 记录播放
        private Speech speech;

        // 开始的位置
        private int posOfStart;

        // 结束的位置
        private int posOfEnd;

        // 当前位置
        private int posOfCurrent;

        // 记录节尾数
        private int posOfSection;

        // 当前内容的高度
        private float contentHeight;

        // 按钮
        private MyButton ListShowImage { get; set; }

        // 记录节的标签
        private MyLabel LblSection { get; set; }

        //音频控件
        private AudioPlayControl AudioPlay;

        /// <summary>
        /// Reads the mode and group, builds the UI, then loads or shows the first card. The order
        /// matters: initForWebService may show a card at once, and that card needs the views
        /// uiConfig created.
        /// </summary>
        public ShowSetDetailForRecite(RelativeLayout view, BaseController controller)
            : base(view, controller, "   ")
        {
            // The mode is read once here and never changes, so every mode check in this class sees
            // the same value for the screen's lifetime.
            StartMode = Controller.ScreenMode;
            // Controller.BackToInfo is set to "recitedetail" when the screen is built.
            Controller.BackToInfo = "recitedetail";
            ShowSetDetailController showController = (ShowSetDetailController)controller;
            // The group's JSON is deserialized into a new object. Status changes made on this
            // screen therefore live only in this copy and in the history file, not in
            // Controller.ObjectData.
            GrpEntity = JsonConvert.DeserializeObject<ReciteGrpEntity>(Controller.ObjectData.ToString());
            // Replaces any detailInfo that came with the JSON with the list saved in the local
            // history file for this onlineGrpCd. When this returns null, initForWebService fetches
            // the list instead.
            GrpEntity.detailInfo = FileSystemForReciteRireki.GetReciteDetailInfo(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, GrpEntity.onlineGrpCd);

            // 1创建UI
            uiConfig();

            // 2webservice发送
            initForWebService();

            //3 进度表显示
            if ("recite_unfinish".Equals(StartMode) || "recite_settled".Equals(StartMode))
            {
                // Opens the progress list straight away in the two filtered modes. When the list
                // is still being fetched from the web service, detailInfo is null at this point,
                // so showListOfReciteInfo returns without opening anything.
                showListOfReciteInfo();
            }

            //4.创建播放器
            if (speech == null)
            {
                // Speech is created after the first card may already be on screen. That causes no
                // problem, because speech is only used from click handlers.
                speech = new Speech(controller);
            }

            //5.设定播放语言
            speech.SetTransLang((CommonTool.TransLang)GrpEntity.autoSoundKbn);

            // 6.监听播放完毕
            speech.OnFinish += () =>
            {

            };
        }

        /// <summary>
        /// 根据模式显示标题
        /// </summary>
        private void setHeadTitleByStartMode()
        {
            // Each known mode sets its own localized title. An unknown mode leaves the title
            // unchanged. AddListView calls this again to restore the title after its "Loading..."
            // animation.
            if ("recite_jun".Equals(StartMode))
            {
                SetTitleText(LANG.getString("LANG_RECITE_JUN"));
                return;
            }
            if ("recite_random".Equals(StartMode))
            {
                SetTitleText(LANG.getString("LANG_RECITE_RANDOM"));
                return;
            }
            if ("recite_unfinish".Equals(StartMode))
            {
                SetTitleText(LANG.getString("LANG_RECITE_UNFINISH"));
                return;
            }
            if ("recite_settled".Equals(StartMode))
            {
                SetTitleText(LANG.getString("LANG_RECITE_SETTLED"));
                return;
            }
        }

        /// <summary>
        /// 设置画面UI
        /// </summary>
        private void uiConfig()
        {
            // 设置标题并没副标题
            setHeadTitleByStartMode();

            // 1创建内容的容器
            MyView ContentView = new MyView(Controller);
            // The card container is inset by half an INTERVAL on the left and a quarter INTERVAL
            // at the top. It is 6.5 INTERVALs shorter than the screen, which leaves room for the
            // bottom button bar.
            ContentView.SetFrame(CommonConst.INTERVAL * 10.0f / 20, CommonConst.INTERVAL * 5.0f / 20, View.LayoutParameters.Width - CommonConst.INTERVAL, View.LayoutParameters.Height - CommonConst.INTERVAL * 6.5f);
            View.AddSubview(ContentView);

            // 2创建内容View
            ReciteDetailView = new MyScrollView(Controller, ContentView);
            // The scroll view fills the container. showReciteDetailInfo clears it and stacks each
            // card's labels inside it, and its objData holds the entity currently shown.
            ReciteDetailView.SetFrame(0, 0, View.LayoutParameters.Width - CommonConst.INTERVAL, View.LayoutParameters.Height - CommonConst.INTERVAL * 6.5f);
            ContentView.AddSubview(ReciteDetailView);

            // 3.进度表的按钮
            float headHeight = Common.ScreenWidth / 13f;
            MyButton BtnList = new MyButton(Controller, HeadView);
            // The list button sits at the right of the header and is 2.5 header heights wide. It
            // is centred vertically in a header of ScreenWidth/10. Example: ScreenWidth 1300 gives
            // headHeight 100 and y = (130 - 100) / 2 = 15.
            BtnList.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL - 3 * headHeight, (Common.ScreenWidth / 10f - headHeight) / 2, headHeight * 5f / 2, headHeight + CommonConst.INTERVAL / 20);

            MyLabel LblList = new MyLabel(Controller);
            // The label takes the upper part of the button, leaving half an INTERVAL at the bottom
            // for the arrow image below.
            LblList.SetFrame(0, 0, BtnList.LayoutParameters.Width, headHeight - (float)(0.5 * CommonConst.INTERVAL));
            LblList.SetMultiLines();
            LblList.SetTextFontSize(CommonConst.INTERVAL * 6f / 10);
            LblList.SetText(LANG.getString("LANG_TITLE_DETAIL_RECITE_WORD_LIST"));
            LblList.SetTextColor(Color.Gray);
            LblList.ClearBackgroundColor();
            LblList.SetTextAlignment(GravityFlags.Center);
            BtnList.AddSubview(LblList);

            // 4.显示进度表的展开
            ListShowImage = new MyButton(Controller);
            // The arrow image is centred under the label. It starts at the label's bottom edge
            // (headHeight - 0.5 INTERVAL) and is half an INTERVAL tall.
            ListShowImage.SetFrame(BtnList.LayoutParameters.Width / 2 - 0.6f * CommonConst.INTERVAL, headHeight - (float)(0.5 * CommonConst.INTERVAL), (float)(1.5 * CommonConst.INTERVAL), (float)(0.5 * CommonConst.INTERVAL));
            ListShowImage.ClearBackgroundColor();
            ListShowImage.SetBackgroundImage(Resource.Drawable.down2);
            // The arrow is disabled and acts only as an indicator. showReciteListInfoToScreen
            // switches it to "down" while the list is open and back to "down2" when the list
            // closes.
            ListShowImage.Enabled = false;
            BtnList.AddSubview(ListShowImage);

            // 5.进入覆盖点击进度表的按钮
            BtnList.Click += (a, e) =>
            {
                // The same button both opens and closes the list: showListOfReciteInfo ends in
                // showReciteListInfoToScreen, which closes the overlay if it is already open.
                showListOfReciteInfo();
            };
            HeadView.AddSubview(BtnList);

            // The bottom control bar is built after the header, so it is added to View after the
            // card container and is laid over its bottom edge.
            addControlBtnToScreen(View);
            
        }

        /// <summary>
        /// 设置主画面中的控制按钮
        /// </summary>
        /// <param name="view">主画面</param>
        private void addControlBtnToScreen(MyView view)
        {
            // 容器准备
            coverBtn = new MyView(Controller);
            // The bar is anchored to the bottom of the view. It is 5 INTERVALs plus the status-bar
            // height tall, and it has no background.
            coverBtn.SetFrame(0, view.LayoutParameters.Height - 5 * CommonConst.INTERVAL - Common.StatusBarHeight, view.LayoutParameters.Width, 5 * CommonConst.INTERVAL + Common.StatusBarHeight);
            coverBtn.ClearBackgroundColor();
            view.AddSubview(coverBtn);

            // 继续按钮
            MyButton BtnNama = new MyButton(Controller, coverBtn);
            // Buttons stand at 1/3, 1/2 and 2/3 of the width, each shifted 2 INTERVALs left. This
            // one is the leftmost, and each button is 3 by 4 INTERVALs.
            BtnNama.SetFrame(view.LayoutParameters.Width / 3 - 2 * CommonConst.INTERVAL, 0, CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 4);
            BtnNama.CreateBtnPicTitle(CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 4, LANG.getString("LANG_TITLE_DETAIL_RECITE_NAMA"), Resource.Drawable.name, null);
            // Marks the shown word with status "2", then moves to the next qualifying word.
            // SetStatusForReciteDetail updates detailInfo before it returns, so in
            // "recite_settled" mode the word just marked is already excluded when the next one is
            // chosen.
            BtnNama.Click += (a, e) =>
            {
                ReciteDetailEntity detailEntity = null;
                // objData stays null until a card has been shown, so these buttons do nothing
                // while the list is still loading.
                if (ReciteDetailView.objData != null)
                {
                    detailEntity = (ReciteDetailEntity)ReciteDetailView.objData;
                    SetStatusForReciteDetail(detailEntity, "2");
                    detailEntity = getNextPosDetailInfo(detailEntity.word);
                    showReciteDetailInfo(detailEntity);
                }
            };
            coverBtn.AddSubview(BtnNama); 
            
            // 下一个按钮
            MyButton BtnNext2 = new MyButton(Controller, coverBtn);
            // This button sits at 2/3 of the width, to the right of the middle button.
            BtnNext2.SetFrame(view.LayoutParameters.Width * 2 / 3 - 2 * CommonConst.INTERVAL, 0, CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 4);
            BtnNext2.CreateBtnPicTitle(CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 4, LANG.getString("LANG_TITLE_DETAIL_RECITE_MI"), Resource.Drawable.mi, null);
            // Moves on without touching the word's status.
            BtnNext2.Click += (a, e) =>
            {
                ReciteDetailEntity detailEntity = null;
                if (ReciteDetailView.objData != null)
                {
                    detailEntity = (ReciteDetailEntity)ReciteDetailView.objData;
                    // getNextPosDetailInfo wraps to the first qualifying word after the last one.
                    // It returns null when none qualifies, and showReciteDetailInfo then shows the
                    // no-data message.
                    detailEntity = getNextPosDetailInfo(detailEntity.word);
                    showReciteDetailInfo(detailEntity);
                }
            };
            coverBtn.AddSubview(BtnNext2);

            // 済みボタン
            MyButton BtnFin = new MyButton(Controller, coverBtn);
            // This button sits in the middle of the bar, at half the width.
            BtnFin.SetFrame(view.LayoutParameters.Width / 2 - 2 * CommonConst.INTERVAL, 0, CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 4);
            BtnFin.CreateBtnPicTitle(CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 4, LANG.getString("LANG_TITLE_DETAIL_RECITE_ZUMI"), Resource.Drawable.zumi, null);
            // Same flow as the left button, but it writes status "1", the status
            // SetKbnIconForRecite shows with the zumi image.
            BtnFin.Click += (a, e) =>
            {
                ReciteDetailEntity detailEntity = null;
                if (ReciteDetailView.objData != null)
                {
                    detailEntity = (ReciteDetailEntity)ReciteDetailView.objData;
                    SetStatusForReciteDetail(detailEntity, "1");
                    detailEntity = getNextPosDetailInfo(detailEntity.word);
                    showReciteDetailInfo(detailEntity);
                }
            };
            coverBtn.AddSubview(BtnFin);

            // 見出のボタン
            if (!"recite_random".Equals(StartMode))
            {
                MyButton BtnChoice = new MyButton(Controller, coverBtn);
                // The chooser takes the right third of the bar, starting one INTERVAL past the 2/3
                // mark. It is inset one INTERVAL from the top and is 3 INTERVALs tall.
                BtnChoice.SetFrame(view.LayoutParameters.Width * 2 / 3 + CommonConst.INTERVAL, CommonConst.INTERVAL, view.LayoutParameters.Width / 3 - 1.5f * CommonConst.INTERVAL, CommonConst.INTERVAL * 3);
                BtnChoice.ClearBackgroundColor();
                // Captured by the click handler and shared across clicks, so a second click can
                // find and close the panel opened by the first.
                MyView sectionListBack = null;
                BtnChoice.Click += (a, e) =>
                {
                    // 创建字符串选择容器
                    if (sectionListBack != null && sectionListBack.ChildCount > 0)
                    {
                        Controller.SubViewClose(sectionListBack);
                        sectionListBack = null;
                    }
                    else
                    {
                        // Each section row is 2 INTERVALs tall.
                        float heightOneLine = (float)(2.0 * CommonConst.INTERVAL);
                        int sheetNum = 0;
                        // The panel shows at most half a screen of rows, and the rest scroll.
                        // Example: INTERVAL 40 gives rows of 80; ScreenHeight 1600 gives room for
                        // 1600 / 2 / 80 = 10 rows. So 25 sections show 10 rows, and 6 sections
                        // show all 6.
                        if (Common.ScreenHeight / 2 / heightOneLine > GrpEntity.sectionInfo.Count)
                        {
                            sheetNum = GrpEntity.sectionInfo.Count;
                        }
                        else
                        {
                            sheetNum = (int)(Common.ScreenHeight / 2 / heightOneLine);
                        }

                        sectionListBack = new MyView(Controller);
                        // The panel's bottom edge sits one INTERVAL above the top of the control
                        // bar. Its height is sheetNum rows plus 3 INTERVALs for the title strip
                        // and padding.
                        sectionListBack.SetFrame(view.LayoutParameters.Width / 3 - CommonConst.INTERVAL, view.LayoutParameters.Height - 6 * CommonConst.INTERVAL - Common.StatusBarHeight - sheetNum * heightOneLine, view.LayoutParameters.Width * 2 / 3, sheetNum * heightOneLine + 2 * CommonConst.INTERVAL + CommonConst.INTERVAL);
                        sectionListBack.SetBackgroundColor(Color.Cyan);
                        sectionListBack.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, CommonConst.INTERVAL * 5 / 20);

                        MyScrollView listScroll = new MyScrollView(Controller, sectionListBack);
                        // The scroll list starts 2 INTERVALs down, below the title. It is inset by
                        // the border width (INTERVAL/20) on each side.
                        listScroll.SetFrame(CommonConst.INTERVAL / 20, 2 * CommonConst.INTERVAL, view.LayoutParameters.Width * 2 / 3 - CommonConst.INTERVAL * 2 / 20, sheetNum * heightOneLine + CommonConst.INTERVAL - CommonConst.INTERVAL * 2 / 20);
                        listScroll.SetBackgroundColor(Color.White);
                        sectionListBack.AddSubview(listScroll);
                        view.AddSubview(sectionListBack);

                        MyLabel title = new MyLabel(Controller, listScroll);
                        // The title fills the 2-INTERVAL strip above the scroll list.
                        title.SetFrame(0, 0, listScroll.LayoutParameters.Width, 2 * CommonConst.INTERVAL);
                        title.SetTextAlignment(GravityFlags.Center);
                        title.SetTextFontSizeBold(CommonConst.INTERVAL * 17 / 20);
                        title.SetTextColor(Color.Gray);
                        title.SetText(LANG.getString("LANG_TITLE_DETAIL_RECITE_SECTION"));
                        sectionListBack.AddSubview(title);

                        // One row per section, in the order of GrpEntity.sectionInfo. The row
                        // index sets each row's vertical position.
                        for (int i = 0; i < GrpEntity.sectionInfo.Count; i++)
                        {
                            ReciteSectionEntity entity = GrpEntity.sectionInfo[i];
                            showSectionItems(sectionListBack, listScroll, i, entity, heightOneLine);
                        }
                    }
                };

                MyButton IconBtn = new MyButton(Controller);
                IconBtn.SetFrame(BtnChoice.LayoutParameters.Width / 4, BtnChoice.LayoutParameters.Height / 3, BtnChoice.LayoutParameters.Width / 2, BtnChoice.LayoutParameters.Height / 3);
                IconBtn.ClearBackgroundColor();
                IconBtn.SetBackgroundImage(Resource.Drawable.down2);
                IconBtn.Enabled = false;

                BtnChoice.AddSubview(IconBtn);
                LblSection = new MyLabel(Controller);
                LblSection.SetFrame(0, BtnChoice.LayoutParameters.Height * 2 / 3, BtnChoice.LayoutParameters.Width, BtnChoice.LayoutParameters.Height / 3);
                LblSection.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
                LblSection.SetTextColor(Color.Gray);
                LblSection.SetTextAlignment(GravityFlags.Center);

                BtnChoice.AddSubview(LblSection);
                coverBtn.AddSubview(BtnChoice);
            }
        }

        /// <summary>
        /// 设置课信息的列表项目
        /// </summary>
        /// <param name="sectionListBack">课信息列表的容器</param>
        /// <param name="scrollView">课信息列表</param>
        /// <param name="count">列表索引</param>
        /// <param name="entity">课信息对象</param>
        /// <param name="heightOneLine">一行的高度</param>
        private void showSectionItems(MyView sectionListBack, MyScrollView scrollView, int count, ReciteSectionEntity entity, float heightOneLine)
        {
            // 容器准备
            MyButton btn = new MyButton(Controller);
            // Rows are stacked by index, with no gap between them: row n starts at n ×
            // heightOneLine.
            btn.SetFrame(0, count * heightOneLine, scrollView.LayoutParameters.Width, heightOneLine);
            btn.objData = entity;
            btn.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Argb(0, 0, 0, 0), 0);
            // Rows alternate between white and a pale pink so that neighbouring rows can be told
            // apart.
            if (count % 2 == 0)
            {
                btn.SetBackgroundColor(Color.White);
            }
            else
            {
                btn.SetBackgroundColor(Color.Rgb(255, 245, 250));
            }

            ReciteDetailEntity reciteDetailEntity = (ReciteDetailEntity)ReciteDetailView.objData;
            if (reciteDetailEntity == null)
            {
                return;
            }
            // The section that holds the word now on the card is highlighted blue with white text.
            // The lookup is by word, so a word not found in detailInfo gives section 0.
            if (getSectionBangByWord(reciteDetailEntity.word).Equals(entity.sectionBang))
            {
                btn.SetBackgroundColor(Color.Rgb(0, 153, 255));
                btn.SetTitleColor(Color.White);
            }

            // 点击事件
            btn.Click += (a, e) =>
            {
                // The parent of the scroll list is the sectionListBack panel, so this closes the
                // whole chooser.
                Controller.SubViewClose((MyView)scrollView.Parent);
                scrollView = null;
                // Finds the first word of the chosen section in group order.
                // getCurrentPosDetailInfo then applies the mode filter. Example: in
                // "recite_unfinish" mode, if that first word has status "1", the card falls back
                // to the first status "2" word in the whole group, which may be in another
                // section.
                foreach (ReciteDetailEntity detailEntity in GrpEntity.detailInfo)
                {
                    if (detailEntity.sectionBang == entity.sectionBang)
                    {
                        // 显示开始的内容
                        showReciteDetailInfo(getCurrentPosDetailInfo(detailEntity.word));
                        break;
                    }
                }
            };
            btn.SetTitle(entity.title);
            scrollView.AddSubview(btn);
        }

        /// <summary>
        /// 根据单词设置课名称
        /// </summary>
        /// <param name="word">单词</param>
        private void setSectionNameByWord(string word)
        {
            // LblSection is null in random mode, so nothing is shown there.
            if (LblSection != null)
            {
                // Finds the word's section number and shows that section's title. If no section
                // matches, the label keeps its previous text.
                int sectionBang = getSectionBangByWord(word);

                // 设定题目
                foreach (ReciteSectionEntity sectionEntity in GrpEntity.sectionInfo)
                {
                    if (sectionBang == sectionEntity.sectionBang)
                    {
                        LblSection.SetText(sectionEntity.title);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据单词获取节名称
        /// </summary>
        /// <param name="word">单词</param>
        /// <returns>单词所在节</returns>
        private int getSectionBangByWord(string word)
        {
            // 0 is returned when the word is not in detailInfo. word must not be null, because
            // Equals is called on it.
            int sectionBang = 0;
            foreach (ReciteDetailEntity detailEntity in GrpEntity.detailInfo)
            {
                if (word.Equals(detailEntity.word))
                {
                    sectionBang = detailEntity.sectionBang;
                    break;
                }
            }
            return sectionBang;
        }

        /// <summary>
        /// webservice获取数据并在合适的时候调用数据显示
        /// </summary>
        public void initForWebService()
        {
            // detailInfo is null only when the history file had no list for this group, in which
            // case the list is fetched.
            if (GrpEntity.detailInfo == null)
            {
                // 进度条
                MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
                // The web call runs off the UI thread. Only the final display is posted back with
                // RunOnUiThread.
                Task.Run(() =>
                {
                    GrpEntity.detailInfo = WebHwkService.getReciteDetailInfoList(Controller, GrpEntity.countyCd, GrpEntity.onlineGrpCd);

                    // Only a list that was actually fetched is written to the history file. A
                    // failed fetch leaves detailInfo null, and the next visit fetches again.
                    if (GrpEntity.detailInfo != null)
                    {
                        // 记录
                        FileSystemForReciteRireki.WriteJsonForReciteDetailRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, GrpEntity, GrpEntity.detailInfo);
                    }
                    // 返回主线程处理
                    Controller.RunOnUiThread(() =>
                    {
                        // The spinner stops whether or not the fetch succeeded. On failure no card
                        // is shown and the card area stays empty.
                        indicatorView.StopAnimating();
                        if (GrpEntity.detailInfo != null)
                        {
                            // A fresh list has no saved position, so the empty word makes
                            // getCurrentPosDetailInfo start at the first qualifying word.
                            showReciteDetailInfo(getCurrentPosDetailInfo(string.Empty));
                        }
                    });
                });
            }
            else
            {
                // 设置当前开始的记录
                string word = string.Empty;
                // Each mode resumes from its own saved word. Random mode always passes an empty
                // word and starts at the head of the shuffled list.
                if ("recite_jun".Equals(StartMode))
                {
                    word = GrpEntity.reviewWordForAll;
                }
                else if ("recite_random".Equals(StartMode))
                {
                    word = string.Empty;
                }
                else if ("recite_unfinish".Equals(StartMode))
                {
                    word = GrpEntity.reviewWordForNama;
                }
                else if ("recite_settled".Equals(StartMode))
                {
                    word = GrpEntity.reviewWordForZumi;
                }
                showReciteDetailInfo(getCurrentPosDetailInfo(word));
            }
        }

        /// <summary>
        /// 根据模式和当前单词获取当前单词详细信息
        /// </summary>
        /// <param name="word">单词</param>
        /// <returns>开始显示的详细信息</returns>
        private ReciteDetailEntity getCurrentPosDetailInfo(string word)
        {
            // Picks the entity to show for a word. In "recite_unfinish" and "recite_settled" modes
            // it must also have the mode's status; otherwise the method falls back to the first
            // entity that qualifies.
            ReciteDetailEntity currentEntity = null;

            List<ReciteDetailEntity> processList = null;
            // 乱策模式下
            if ("recite_random".Equals(StartMode))
            {
                // 如果初次选题,将列表随机化
                if (RandomDetailInfo == null)
                {
                    // The shuffled copy is created on the first call and kept in a field, so
                    // getNextPosDetailInfo and showListOfReciteInfo walk the same order.
                    RandomDetailInfo = new List<ReciteDetailEntity>();
                }
                // The list is reshuffled only when its length no longer matches detailInfo. This
                // happens on the first call, when the copy is still empty.
                if (RandomDetailInfo.Count != GrpEntity.detailInfo.Count)
                {
                    RandomDetailInfo.Clear();
                    List<ReciteDetailEntity> processRandomList = new List<ReciteDetailEntity>(GrpEntity.detailInfo);
                    Random rd = new Random();
                    // Draws without replacement: a random index is taken from the working copy and
                    // then removed. Example with [a, b, c]: drawing 1 gives b, leaving [a, c];
                    // drawing 0 gives a; then c. The result is [b, a, c].
                    while (processRandomList.Count > 0)
                    {
                        int pos = rd.Next(processRandomList.Count);
                        RandomDetailInfo.Add(processRandomList[pos]);
                        processRandomList.RemoveAt(pos);
                    }
                }
                processList = RandomDetailInfo;
            }
            else
            {
                processList = GrpEntity.detailInfo;
            }

            // 开始处理
            if (processList != null)
            {
                if (processList.Count > 0)
                {
                    // An empty or null word skips the search and goes straight to the fallback
                    // below.
                    if (!string.IsNullOrEmpty(word))
                    {
                        for (int i = 0; i < processList.Count; i++)
                        {
                            ReciteDetailEntity detailEntity = processList[i];
                            // The loop stops at the first entity with this word, whether or not it
                            // qualifies. A non-qualifying match leaves currentEntity null so that
                            // the fallback runs.
                            if (detailEntity.word.Equals(word))
                            {
                                // 查看是否符合要求
                                if ("recite_unfinish".Equals(StartMode))
                                {
                                    if ("2".Equals(detailEntity.reciteKbn))
                                    {
                                        currentEntity = detailEntity;
                                    }
                                }
                                else if ("recite_settled".Equals(StartMode))
                                {
                                    if ("1".Equals(detailEntity.reciteKbn))
                                    {
                                        currentEntity = detailEntity;
                                    }
                                }
                                else
                                {
                                    currentEntity = detailEntity;
                                }
                                break;
                            }
                        }
                    }

                    // 加入找不到的情况，找到第一个符合条件的
                    if (currentEntity == null)
                    {
                        if ("recite_unfinish".Equals(StartMode))
                        {
                            foreach (ReciteDetailEntity detailEntity in processList)
                            {
                                if ("2".Equals(detailEntity.reciteKbn))
                                {
                                    currentEntity = detailEntity;
                                    break;
                                }
                            }
                        }
                        else if ("recite_settled".Equals(StartMode))
                        {
                            foreach (ReciteDetailEntity detailEntity in processList)
                            {
                                if ("1".Equals(detailEntity.reciteKbn))
                                {
                                    currentEntity = detailEntity;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 如果找不到取第一项
                            currentEntity = processList[0];
                        }
                    }
                }
            }
            return currentEntity;
        }

        /// <summary>
        /// 获取下一个的详细信息
        /// </summary>
        /// <param name="word">当前单词</param>
        /// <returns>下一个显示的详细信息</returns>
        private ReciteDetailEntity getNextPosDetailInfo(string word)
        {
            // Picks the entity after the given word in the mode's list, skipping entities whose
            // status does not fit the mode.
            ReciteDetailEntity nextEntity = null;

            // 选择处理的记录范围
            List<ReciteDetailEntity> processList = null;
            // 乱策模式下
            if ("recite_random".Equals(StartMode))
            {
                // Random mode uses the order built by getCurrentPosDetailInfo, so "next" follows
                // the same shuffle the user started in.
                processList = RandomDetailInfo;
            }
            else
            {
                processList = GrpEntity.detailInfo;
            }

            if (processList != null)
            {
                if (processList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(word))
                    {
                        for (int i = 0; i < processList.Count; i++)
                        {
                            ReciteDetailEntity detailEntity = processList[i];
                            if (detailEntity.word.Equals(word))
                            {
                                // 选链接处理的记录
                                for (int j = i + 1; j < processList.Count; j++)
                                {
                                    detailEntity = processList[j];
                                    // 查看是否符合要求
                                    if ("recite_unfinish".Equals(StartMode))
                                    {
                                        if ("2".Equals(detailEntity.reciteKbn))
                                        {
                                            nextEntity = detailEntity;
                                            break;
                                        }
                                    }
                                    else if ("recite_settled".Equals(StartMode))
                                    {
                                        if ("1".Equals(detailEntity.reciteKbn))
                                        {
                                            nextEntity = detailEntity;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        nextEntity = detailEntity;
                                        break;
                                    }
                                }
                                // Only the first occurrence of the word is used. If nothing after
                                // it qualifies, nextEntity stays null and the fallback below runs.
                                break;
                            }
                        }
                    }

                    // 加入找不到的情况，找到第一个符合条件的
                    if (nextEntity == null)
                    {
                        if ("recite_unfinish".Equals(StartMode))
                        {
                            foreach (ReciteDetailEntity detailEntity in processList)
                            {
                                if ("2".Equals(detailEntity.reciteKbn))
                                {
                                    nextEntity = detailEntity;
                                    break;
                                }
                            }
                        }
                        else if ("recite_settled".Equals(StartMode))
                        {
                            foreach (ReciteDetailEntity detailEntity in processList)
                            {
                                if ("1".Equals(detailEntity.reciteKbn))
                                {
                                    nextEntity = detailEntity;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 如果找不到取第一项
                            nextEntity = processList[0];
                        }
                    }
                }
            }
            return nextEntity;
        }


        /// <summary>
        /// 显示进度列表
        /// </summary>
        private void showListOfReciteInfo()
        {
            // 选择处理的记录范围
            List<ReciteDetailEntity> processList = null;
            // 乱策模式下
            if ("recite_random".Equals(StartMode))
            {
                // The list comes from the same source the card buttons use, so list order matches
                // the order of stepping.
                processList = RandomDetailInfo;
            }
            else
            {
                processList = GrpEntity.detailInfo;
            }
            // With no data yet (still fetching, or the fetch failed) the list does not open at
            // all. No empty overlay is shown.
            if (processList == null || processList.Count == 0)
            {
                return;
            }

            // 选择需要显示进度表的范围
            List<ReciteDetailEntity> showListInfo = new List<ReciteDetailEntity>();
            // "recite_jun" and random modes show the source list itself. The filtered modes build
            // a new list, taken from the statuses as they were at the moment the list opened.
            if ("recite_jun".Equals(StartMode))
            {
                showListInfo = processList;
            }
            else if ("recite_random".Equals(StartMode))
            {
                showListInfo = processList;
            }
            else if ("recite_unfinish".Equals(StartMode))
            {
                foreach (ReciteDetailEntity entity in processList)
                {
                    if ("2".Equals(entity.reciteKbn))
                    {
                        showListInfo.Add(entity);
                    }
                }
            }
            else if ("recite_settled".Equals(StartMode))
            {
                foreach (ReciteDetailEntity entity in processList)
                {
                    if ("1".Equals(entity.reciteKbn))
                    {
                        showListInfo.Add(entity);
                    }
                }
            }
            showReciteListInfoToScreen(View, showListInfo);
        }

        /// <summary>
        /// 计算进度表中显示的范围
        /// </summary>
        /// <param name="listInfo">进度信息列表</param>
        /// <param name="type">类型(to_init,to_start,to_end)</param>
        /// <returns>是否符合条件</returns>
        private bool calculateThePosForShowList(List<ReciteDetailEntity> listInfo, string type)
        {
            // Sets posOfStart, posOfEnd and posOfCurrent for the overlay, which holds at most
            // about 120 rows at once. Paging moves this window by 60 rows. Returns false when the
            // requested move is not possible, and the overlay then stays as it is.
            bool isOK = true;

            // 当前的位置
            string wordOfCurrent = string.Empty;
            // Only "to_init" looks up the mode's saved word. When that word is not in the list,
            // posOfCurrent keeps the value it already had.
            if (type.Equals("to_init"))
            {
                if ("recite_jun".Equals(StartMode))
                {
                    wordOfCurrent = GrpEntity.reviewWordForAll;
                }
                else if ("recite_random".Equals(StartMode))
                {
                    wordOfCurrent = string.Empty;
                }
                else if ("recite_unfinish".Equals(StartMode))
                {
                    wordOfCurrent = GrpEntity.reviewWordForNama;
                }
                else if ("recite_settled".Equals(StartMode))
                {
                    wordOfCurrent = GrpEntity.reviewWordForZumi;
                }

                if (string.IsNullOrEmpty(wordOfCurrent))
                {
                    posOfCurrent = 0;
                }
                else
                {
                    for (int i = 0; i < listInfo.Count; i++)
                    {
                        if (wordOfCurrent.Equals(listInfo[i].word))
                        {
                            posOfCurrent = i;
                            break;
                        }
                    }
                }
            }

            // 以最近的个数保存
            if (listInfo.Count < 120)
            {
                if (!type.Equals("to_init"))
                {
                    return false;
                }
                posOfStart = 0;
                posOfEnd = listInfo.Count;
            }
            else
            {
                // A window already starting at row 0 or 1 cannot page further up.
                if (1 >= posOfStart && type.Equals("to_start"))
                {
                    return false;
                }

                // A window that already reaches the end cannot page further down.
                if (listInfo.Count <= posOfEnd && type.Equals("to_end"))
                {
                    return false;
                }

                if (type.Equals("to_init"))
                {
                    // The window reaches up to 60 rows on each side of the current row, clamped to
                    // the list. Example: 300 rows with the current row at 150 gives rows 90 to
                    // 210. With the current row at 30 it gives rows 0 to 90.
                    posOfStart = posOfCurrent > 60 ? posOfCurrent - 60 : 0;
                    posOfEnd = posOfCurrent + 60 > listInfo.Count ? listInfo.Count : posOfCurrent + 60;
                }
                else if (type.Equals("to_start"))
                {
                    if (posOfStart <= 0)
                    {
                        return false;
                    }
                    // Paging up re-centres on the old start. Example: window 90 to 210 becomes
                    // current 90, window 30 to 150. Because posOfCurrent moves too, the later
                    // default scroll lands near the old top.
                    posOfCurrent = posOfStart;
                    posOfStart = posOfCurrent > 60 ? posOfCurrent - 60 : 0;
                    posOfEnd = posOfCurrent + 60 > listInfo.Count ? listInfo.Count : posOfCurrent + 60;
                }
                else if (type.Equals("to_end"))
                {
                    if (posOfEnd >= listInfo.Count)
                    {
                        return false;
                    }
                    // Paging down re-centres on the old end. Example: window 90 to 210 over 300
                    // rows becomes current 210, window 150 to 270.
                    posOfCurrent = posOfEnd;
                    posOfStart = posOfCurrent > 60 ? posOfCurrent - 60 : 0;
                    posOfEnd = posOfCurrent + 60 > listInfo.Count ? listInfo.Count : posOfCurrent + 60;
                }
            }

            return isOK;
        }

        /// <summary>
        /// 显示进度表到画面
        /// </summary>
        /// <param name="ParentView">主画面</param>
        /// <param name="listInfo">进度表</param>
        private void showReciteListInfoToScreen(MyView ParentView, List<ReciteDetailEntity> listInfo)
        {
            // 1全体View
            if (coverView != null)
            {
                // A second call while the overlay is open closes it. Re-enabling coverBtn also
                // tells the background drawing loop in AddListView to stop.
                coverBtn.Enabled = true;
                Controller.SubViewClose(coverView);
                coverView = null;
                ListShowImage.SetBackgroundImage(Resource.Drawable.down2);
                return;
            }

            // While the overlay is open, coverBtn stays disabled. AddListView's drawing loop reads
            // that flag to know the list is still open.
            ListShowImage.SetBackgroundImage(Resource.Drawable.down);
            coverBtn.Enabled = false;

            // 2.新建背景View
            coverView = new MyView(Controller);
            // The overlay covers the whole parent view with white, hiding the card and the bottom
            // bar.
            coverView.SetFrame(0, 0, ParentView.LayoutParameters.Width, ParentView.LayoutParameters.Height);
            coverView.SetBackgroundColor(Color.White);
            ParentView.AddSubview(coverView);

            // 3数据处理
            if (listInfo != null && listInfo.Count > 0)
            {
                // The list is stored on the overlay so that AddListView can read it again when it
                // pages on scroll.
                coverView.objData = listInfo;
                AddListView("to_init");
            }
            else
            {
                MyLabel noInfoLabel = new MyLabel(Controller);
                noInfoLabel.SetText(LANG.getString("LANG_TITLE_DETAIL_NO_DATA"));
                noInfoLabel.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                noInfoLabel.SetFrame(CommonConst.INTERVAL, coverView.LayoutParameters.Height / 2 - 3 * CommonConst.INTERVAL, coverView.LayoutParameters.Width - CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                noInfoLabel.SetTextColor(Color.Gray);
                noInfoLabel.SetTextAlignment(GravityFlags.Center);
                coverView.AddSubview(noInfoLabel);
            }
        }

        /// <summary>
        /// 显示单词列表
        /// </summary>
        /// <param name="typeOfView">类型</param>
        private void AddListView(string typeOfView)
        {
            // 参数取得
            List<ReciteDetailEntity> listInfo = (List<ReciteDetailEntity>)coverView.objData;

            // 判断列表类型并计算显示帧
            if (!calculateThePosForShowList(listInfo, typeOfView))
            {
                // When the window cannot move, the rows already drawn stay and nothing is rebuilt.
                return;
            }

            // 删除列表以前列表
            for (int i = 0; i < coverView.ChildCount; i++)
            {
                if (coverView.GetChildAt(i) is MyScrollView)
                {
                    coverView.RemoveViewAt(i);
                }
            }

            // 创建主容器
            MyScrollView ScrollRecommend = new MyScrollView(Controller, coverView);
            // The list leaves the status-bar height free at the bottom of the overlay.
            ScrollRecommend.SetFrame(0, 0, coverView.LayoutParameters.Width, coverView.LayoutParameters.Height - Common.StatusBarHeight);
            coverView.AddSubview(ScrollRecommend);

            // 滑动迭代事件
            ScrollRecommend.ScrollChange += (sender, e) =>
            {
                // Scrolling to the very top asks for the previous window. Scrolling past 80% of
                // contentHeight asks for the next one. contentHeight is the height from the last
                // completed draw. Example: a height of 5000 triggers paging down at ScrollY 4000.
                if (ScrollRecommend.ScrollY <= 1)
                {
                    AddListView("to_start");
                }
                else if (ScrollRecommend.ScrollY >= contentHeight * 8 / 10)
                {
                    AddListView("to_end");
                }
            };

            // 显示进度条
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            // isEnd is written on the UI thread when drawing finishes. The animation task polls it
            // to know when to stop.
            bool isEnd = false;
            int count = 0;
            // Each word row is 4 INTERVALs tall, and a section header is a third of a row.
            float heightOfBookShelf = CommonConst.INTERVAL * 4;

            // 显示动画
            Task.Run(() =>
            {
                // Every 300 ms the title cycles through "Loading" with 0 to 3 dots, chosen by
                // count % 4. Example: count 6 gives "Loading..".
                while (!isEnd)
                {
                    count++;
                    System.Threading.Thread.Sleep(300);
                    Controller.RunOnUiThread(() =>
                    {
                        string titleScreen = "Loading";
                        switch (count % 4)
                        {
                            case 0:
                                titleScreen = "Loading";
                                break;
                            case 1:
                                titleScreen = "Loading.";
                                break;
                            case 2:
                                titleScreen = "Loading..";
                                break;
                            case 3:
                                titleScreen = "Loading...";
                                break;
                        }
                        SetTitleText(titleScreen);
                    });
                }
                // Once drawing is done, the mode's normal title is put back.
                Controller.RunOnUiThread(() =>
                {
                    setHeadTitleByStartMode();
                });
            });

            // 显示列表
            Task.Run(() =>
            {
                // Section numbers that already have a header in this window, in the order they
                // first appeared. Its length is the number of headers drawn so far.
                List<int> listOfSection = new List<int>();
                // 已画完的行
                int i = posOfStart;
                // 要画的行
                int pos = posOfStart;
                // pos counts rows handed to the UI thread, and i counts rows actually drawn, since
                // i is advanced inside the posted action.
                while (pos < posOfEnd)
                {
                    // 等待上一行画完
                    while (pos > i)
                    {
                        System.Threading.Thread.Sleep(2);
                    }

                    // 列表关闭后停止
                    if (coverBtn.Enabled)
                    {
                        break;
                    }

                    // 画行
                    Controller.RunOnUiThread(() =>
                    {
                        // Guards against a row posted after the window has already been filled.
                        if (i < posOfEnd)
                        {
                            // A header is drawn when a section appears for the first time in this
                            // window. This does not happen in random mode, where sections are
                            // interleaved.
                            if (!"recite_random".Equals(StartMode) && !listOfSection.Contains(listInfo[i].sectionBang))
                            {
                                MyLabel title = new MyLabel(Controller, ScrollRecommend);
                                // Row top = rows before it × row height + headers before it × a
                                // third of a row. Example: INTERVAL 40 gives row height 160; the
                                // 4th row of the window after 2 headers sits at 3 × 160 + 2 × 53.3
                                // = 586.7.
                                title.SetFrame(0, (i - posOfStart) * heightOfBookShelf + listOfSection.Count * (heightOfBookShelf / 3), ScrollRecommend.LayoutParameters.Width, heightOfBookShelf / 3);
                                title.SetBackgroundColor(Color.Brown);
                                string titleString = string.Empty;
                                foreach (ReciteSectionEntity reciteSectionEntity in GrpEntity.sectionInfo)
                                {
                                    if (reciteSectionEntity.sectionBang == listInfo[i].sectionBang)
                                    {
                                        titleString = reciteSectionEntity.title;
                                        break;
                                    }
                                }

                                MyLabel titleOfSection = new MyLabel(Controller);
                                titleOfSection.SetText(titleString);
                                titleOfSection.SetFrame(CommonConst.INTERVAL, 0, title.LayoutParameters.Width - 2 * CommonConst.INTERVAL, title.LayoutParameters.Height);
                                titleOfSection.ClearBackgroundColor();
                                titleOfSection.SetTextColor(Color.White);
                                titleOfSection.SetTextFontSizeBold(CommonConst.INTERVAL * 15 / 20);
                                titleOfSection.SetTextAlignment(GravityFlags.Center);
                                title.AddSubview(titleOfSection);
                                ScrollRecommend.AddSubview(title);

                                // For each header at or before the current row, posOfSection is
                                // set to that header's index. It ends as the index of the last
                                // header above the current row, and SetDefaultPosOfScrollView adds
                                // that many header heights.
                                if (i <= posOfCurrent)
                                {
                                    posOfSection = listOfSection.Count;
                                }
                                listOfSection.Add(listInfo[i].sectionBang);
                            }
                            MyLabel itemLine = new MyLabel(Controller, ScrollRecommend);
                            itemLine.SetFrame(0, (i - posOfStart) * heightOfBookShelf + listOfSection.Count * (heightOfBookShelf / 3), ScrollRecommend.LayoutParameters.Width, heightOfBookShelf);
                            itemLine.SetBackgroundColor(Color.White);
                            itemLine.SetBorderInfo(CommonConst.INTERVAL / 20, Color.LightGray, 0);

                            // 发音
                            MyButton btnRead = new MyButton(Controller);
                            btnRead.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL / 2, 1 * CommonConst.INTERVAL, 1 * CommonConst.INTERVAL);
                            btnRead.ClearBackgroundColor();
                            btnRead.SetBackgroundImage(Resource.Drawable.speech);
                            // The speaker button carries the entity itself, so btnReadFrom_Click
                            // can play its recorded sound or speak the word.
                            btnRead.Click += btnReadFrom_Click;
                            btnRead.objData = listInfo[i];
                            itemLine.AddSubview(btnRead);

                            // 加图片
                            float addPicSpace = 0;
                            if (!string.IsNullOrEmpty(listInfo[i].picPath))
                            {
                                MyImageView imgSearch = new MyImageView(Controller);
                                imgSearch.ClearBackgroundColor();
                                imgSearch.SetFrame((float)(2.5 * CommonConst.INTERVAL), CommonConst.INTERVAL / 4, (float)(3.5 * CommonConst.INTERVAL), (float)(3.5 * CommonConst.INTERVAL));
                                addPicSpace = 4 * CommonConst.INTERVAL;
                                // The image is loaded asynchronously by BaseService, so rows are
                                // not held back by picture downloads.
                                BaseService.ShowUriPictureAsync(listInfo[i].picPath, imgSearch, CommonConst.LOAD_TYPE_UIIMG, true);
                                itemLine.AddSubview(imgSearch);
                            }

                            // 显示单词
                            MyLabel lblWord = new MyLabel(Controller);
                            lblWord.SetText(listInfo[i].word);
                            lblWord.SetFrame((float)(2.5 * CommonConst.INTERVAL) + addPicSpace, 0, itemLine.LayoutParameters.Width - 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                            lblWord.ClearBackgroundColor();
                            lblWord.SetTextColor(Color.Purple);
                            lblWord.SetTextFontSize(CommonConst.INTERVAL);
                            itemLine.AddSubview(lblWord);

                            //显示简单翻译
                            MyLabel lblJpword = new MyLabel(Controller);
                            lblJpword.SetText(listInfo[i].resultWord);
                            lblJpword.SetFrame((float)(2.5 * CommonConst.INTERVAL) + addPicSpace, 2 * CommonConst.INTERVAL, itemLine.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                            lblJpword.ClearBackgroundColor();
                            lblJpword.SetTextColor(Color.Blue);
                            lblJpword.SetTextFontSize(CommonConst.INTERVAL * 16 / 20);
                            itemLine.AddSubview(lblJpword);

                            // 显示状态所需图片
                            MyButton btnStatus = new MyButton(Controller);
                            btnStatus.ClearBackgroundColor();
                            btnStatus.SetFrame(itemLine.LayoutParameters.Width - 3 * CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
                            SetKbnIconForRecite(btnStatus, listInfo[i].reciteKbn);
                            btnStatus.objData = listInfo[i];
                            // Toggles the row's status: "1" becomes "2", and any other value,
                            // including an empty one, becomes "1". The change goes into the same
                            // entity instance held in the list, into detailInfo and into the
                            // history file.
                            btnStatus.Click += (sender,e)=> 
                            {
                                MyButton btn = (MyButton)sender;
                                ReciteDetailEntity detailEntity = (ReciteDetailEntity)btn.objData;
                                if ("1".Equals(detailEntity.reciteKbn))
                                {
                                    detailEntity.reciteKbn = "2";
                                }
                                else
                                {
                                    detailEntity.reciteKbn = "1";
                                }
                                SetKbnIconForRecite(btn, detailEntity.reciteKbn);

                                // 记录进度
                                Task.Run(() =>
                                {
                                    // The history save runs in the background and records the
                                    // toggled word as the mode's current word.
                                    FileSystemForReciteRireki.SetCurrentWordForRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, GrpEntity, StartMode, detailEntity.word);
                                });
                                // The mode's review word moves to the toggled word, so reopening
                                // the list in that mode centres on it. Random mode keeps no review
                                // word.
                                if ("recite_jun".Equals(StartMode))
                                {
                                    GrpEntity.reviewWordForAll = detailEntity.word;
                                }
                                else if ("recite_unfinish".Equals(StartMode))
                                {
                                    GrpEntity.reviewWordForNama = detailEntity.word;
                                }
                                else if ("recite_settled".Equals(StartMode))
                                {
                                    GrpEntity.reviewWordForZumi = detailEntity.word;
                                }
                                SetStatusForReciteDetail(detailEntity, detailEntity.reciteKbn);

                                btn.objData = detailEntity;
                            };
                            itemLine.AddSubview(btnStatus);

                            // 覆盖按钮
                            MyButton BtnCover = new MyButton(Controller);
                            // The transparent cover button spans the middle of the row, between
                            // the speaker and status buttons, so tapping the text opens that
                            // word's card.
                            BtnCover.SetFrame(3 * CommonConst.INTERVAL, CommonConst.INTERVAL / 2, ScrollRecommend.LayoutParameters.Width - 6 * CommonConst.INTERVAL, CommonConst.INTERVAL * 3);
                            itemLine.AddSubview(BtnCover);
                            BtnCover.ClearBackgroundColor();
                            BtnCover.objData = listInfo[i];
                            BtnCover.Click += (sender, e) =>
                            {
                                MyButton btn = (MyButton)sender;
                                // Closing the overlay from a row re-enables coverBtn, which also
                                // ends the drawing loop, and shows the tapped entity as the card.
                                coverBtn.Enabled = true;
                                Controller.SubViewClose(coverView);
                                coverView = null;
                                showReciteDetailInfo((ReciteDetailEntity)btn.objData);
                                ListShowImage.SetBackgroundImage(Resource.Drawable.down2);
                            };

                            // 进入覆盖容器
                            ScrollRecommend.AddSubview(itemLine);

                            // Advancing i here releases the wait loop in the background task,
                            // which then posts the next row.
                            i++;
                        }
                    });
                    pos++;
                }

                // 画完成数据返回主线程
                Controller.RunOnUiThread(() =>
                {

                    // 把进度条删除
                    indicatorView.StopAnimating();

                    // 把结束标志变成真
                    isEnd = true;

                    // 设置内容的高度
                    contentHeight = (posOfEnd - posOfStart) * heightOfBookShelf + listOfSection.Count * heightOfBookShelf / 3 + 2 * CommonConst.INTERVAL;
                    // A list shorter than the screen is left at the top with no automatic scroll.
                    if (contentHeight > Common.ScreenHeight)
                    {
                        SetDefaultPosOfScrollView(ScrollRecommend, heightOfBookShelf);
                    }
                });
            });
        }

        /// <summary>
        /// 根据当前选择的单词，设定默认的ScrollView
        /// </summary>
        /// <param name="scrollView">列表</param>
        private void SetDefaultPosOfScrollView(MyScrollView scrollView, float oneRowHeight)
        {
            // rowNum is how many rows fit in half the view. The scroll moves only past rows beyond
            // that, so the current row lands near the middle. Example: view 1600, row 160 gives
            // rowNum 5. With the current row 60 rows into the window, it scrolls 55 rows plus
            // posOfSection header heights.
            int rowNum = (int)(scrollView.LayoutParameters.Height / 2 / oneRowHeight);
            int moveRowNum = posOfCurrent - posOfStart > rowNum ? posOfCurrent - posOfStart - rowNum : 0;

            scrollView.MoveTo(0, (int)(moveRowNum * oneRowHeight + posOfSection * (oneRowHeight / 3)));
        }

        /// <summary>
        /// 设定Recite画面上显示状态的图标
        /// </summary>
        /// <param name="button">放置图标的按钮</param>
        /// <param name="chgKbn">状态</param>
        private void SetKbnIconForRecite(MyButton button, string chgKbn)
        {
            // Status "1" shows the zumi image and "2" the name image. Any other value, null
            // included, shows the mi image.
            if ("1".Equals(chgKbn))
            {
                button.SetBackgroundImage(Resource.Drawable.zumi);
            }
            else if ("2".Equals(chgKbn))
            {
                button.SetBackgroundImage(Resource.Drawable.name);
            }
            else
            {
                button.SetBackgroundImage(Resource.Drawable.mi);
            }
        }

        /// <summary>
        /// 设定expres详细的状态
        /// </summary>
        /// <param name="entity">详细对象</param>
        /// <param name="kbn">语级情况</param>
        private void SetStatusForReciteDetail(ReciteDetailEntity entity, string kbn)
        {
            // 进度条
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            // The history file is updated in the background behind a spinner. The in-memory list
            // below is updated right away, so navigation that follows sees the new status.
            Task.Run(() =>
            {
                // 记录
                FileSystemForReciteRireki.SetReciteKbnForDetailRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, GrpEntity, entity, kbn);
                // 返回主线程处理
                Controller.RunOnUiThread(() =>
                {
                    indicatorView.StopAnimating();
                });
            });
            // Only the first entity with the same section number and word is updated, so a word
            // repeated within one section changes once.
            for (int i = 0; i < GrpEntity.detailInfo.Count; i++)
            {
                if (entity.sectionBang == GrpEntity.detailInfo[i].sectionBang && entity.word.Equals(GrpEntity.detailInfo[i].word))
                {
                    GrpEntity.detailInfo[i].reciteKbn = kbn;
                    break;
                }
            }
        }

        //#########################################################出词部分######################################
        /// <summary>
        /// 录音的事件的监听
        /// </summary>
        private void startRecord_Click(object sender, EventArgs e)
        {
            if (DicRirekiView != null)
            {
                Controller.SubViewClose(DicRirekiView);
                DicRirekiView = null;
            }
            if (DicTypeView != null)
            {
                Controller.SubViewClose(DicTypeView);
                DicTypeView = null;
            }
        }

        // 显示单词详细内容
        private void showReciteDetailInfo(ReciteDetailEntity entity)
        {
            // Each call rebuilds the card from scratch. Every label is created anew and placed
            // below the previous one through heightOfNow.
            ReciteDetailView.RemoveAllViews();
            // A null entity, returned when no word qualifies, shows the centred no-data message
            // instead of a card.
            if (entity != null)
            {
                // 设定题目
                setSectionNameByWord(entity.word);
                // 加入该对象
                ReciteDetailView.objData = entity;

                // 记录进度
                Task.Run(() =>
                {
                    // Saves this word as the mode's resume point in the history file, off the UI
                    // thread.
                    FileSystemForReciteRireki.SetCurrentWordForRireki(CommonFileNameConst.JSON_PATH_RECITE_RIREKI, GrpEntity, StartMode, entity.word);
                });
                // Random mode saves no review word, so it always resumes at the head of the
                // shuffled list.
                if ("recite_jun".Equals(StartMode))
                {
                    GrpEntity.reviewWordForAll = entity.word;
                }
                else if ("recite_unfinish".Equals(StartMode))
                {
                    GrpEntity.reviewWordForNama = entity.word;
                }
                else if ("recite_settled".Equals(StartMode))
                {
                    GrpEntity.reviewWordForZumi = entity.word;
                }

                // 1显示词语
                MyLabel lblWord = new MyLabel(Controller);
                lblWord.SetText(entity.word);
                lblWord.SetTextFontSizeBold(CommonConst.INTERVAL * 30 / 20);
                lblWord.SetTextColor(Color.Brown);
                lblWord.SetTextAlignment(GravityFlags.Top);
                lblWord.SetMultiLines();
                // The word is indented 3 INTERVALs, leaving room for the speaker button on the
                // left. Its width is cut by 6 INTERVALs, keeping it clear of the status icon on
                // the right.
                lblWord.SetRectForAutoHeight(CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 18 / 20, ReciteDetailView.LayoutParameters.Width - 6 * CommonConst.INTERVAL);
                ReciteDetailView.AddSubview(lblWord);

                // 2创建对象发音
                MyButton btnRead = new MyButton(Controller);
                btnRead.SetFrame(CommonConst.INTERVAL / 2, CommonConst.INTERVAL, CommonConst.INTERVAL * 3 / 2, CommonConst.INTERVAL * 3 / 2);
                btnRead.ClearBackgroundColor();
                btnRead.SetBackgroundImage(Resource.Drawable.speech);
                btnRead.Click += btnReadFrom_Click;
                btnRead.objData = entity;
                ReciteDetailView.AddSubview(btnRead);

                // 状态
                MyButton btnStatus = new MyButton(Controller);
                btnStatus.ClearBackgroundColor();
                btnStatus.SetFrame(ReciteDetailView.LayoutParameters.Width - 3 * CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
                SetKbnIconForRecite(btnStatus, entity.reciteKbn);
                // This status icon is display only. Status changes on the card come from the
                // bottom bar buttons.
                ReciteDetailView.AddSubview(btnStatus);

                // 3创建汉字读音
                float heightOfNow = lblWord.GetRectPosition() + CommonConst.INTERVAL;
                if (!string.IsNullOrEmpty(entity.wordpro))
                {
                    MyLabel lblPron = new MyLabel(Controller, entity.wordpro);
                    // The reading is placed one INTERVAL above heightOfNow, which puts it right at
                    // the word label's GetRectPosition.
                    lblPron.SetFrame(CommonConst.INTERVAL * 3, heightOfNow - CommonConst.INTERVAL, ReciteDetailView.LayoutParameters.Width - CommonConst.INTERVAL, 1 * CommonConst.INTERVAL);
                    lblPron.SetTextColor(Color.Gray);
                    lblPron.SetTextFontSizeBold(CommonConst.INTERVAL * 15 / 20);
                    ReciteDetailView.AddSubview(lblPron);

                    heightOfNow = lblPron.GetRectPosition() + CommonConst.INTERVAL;
                }

                // 4日文解释
                if (!string.IsNullOrEmpty(entity.resultWord))
                {
                    MyLabel lblJp = new MyLabel(Controller);
                    // "<br>" markers in the translation become line breaks. A text longer than 10
                    // characters, breaks included, gets the smaller font.
                    string jpRecom = entity.resultWord.Replace("<br>", System.Environment.NewLine);
                    lblJp.SetText(jpRecom);
                    if (jpRecom.Length > 10)
                    {
                        lblJp.SetTextFontSizeBold(CommonConst.INTERVAL * 16 / 20);
                    }
                    else
                    {
                        lblJp.SetTextFontSizeBold(CommonConst.INTERVAL * 23 / 20);
                    }
                    lblJp.SetTextColor(Color.Purple);
                    lblJp.SetMultiLines();
                    lblJp.SetRectForAutoHeight(CommonConst.INTERVAL * 3, heightOfNow, ReciteDetailView.LayoutParameters.Width - 3 * CommonConst.INTERVAL);
                    ReciteDetailView.AddSubview(lblJp);

                    heightOfNow = lblJp.GetRectPosition() + CommonConst.INTERVAL;
                }

                // 5创建对应图片
                if (!string.IsNullOrEmpty(entity.picPath))
                {
                    MyImageView imgSearch = new MyImageView(Controller);
                    imgSearch.ClearBackgroundColor();
                    // The picture is a square half the screen width wide, centred horizontally
                    // with a quarter-width margin on each side.
                    imgSearch.SetFrame(Common.ScreenWidth / 4, heightOfNow, Common.ScreenWidth / 2, Common.ScreenWidth / 2);
                    BaseService.ShowUriPictureAsync(entity.picPath, imgSearch, CommonConst.LOAD_TYPE_UIIMG);
                    ReciteDetailView.AddSubview(imgSearch);

                    heightOfNow = imgSearch.GetRectPosition() + CommonConst.INTERVAL;
                }

                // 6表示样语
                if (entity.sampleInfo != null && entity.sampleInfo.Count > 0)
                {
                    // One extra INTERVAL of space separates the example block from the content
                    // above it.
                    heightOfNow = heightOfNow + CommonConst.INTERVAL;
                    MyLabel lblSample = new MyLabel(Controller);
                    lblSample.SetFrame(CommonConst.INTERVAL / 2, heightOfNow, 4 * CommonConst.INTERVAL, (float)(1.3 * CommonConst.INTERVAL));
                    lblSample.SetTextFontSizeBold(CommonConst.INTERVAL * 16 / 20);
                    lblSample.Text = LANG.getString("LANG_SET_TTL_SAMPLE");
                    lblSample.SetTextAlignment(GravityFlags.Center);
                    lblSample.SetBackgroundColor(Color.Rgb(100, 149, 237));
                    ReciteDetailView.AddSubview(lblSample);

                    //线
                    MyLabel lblLine = new MyLabel(Controller);
                    // A thin grey rule runs under the "sample" heading, starting at the heading's
                    // bottom edge (heightOfNow + 1.3 INTERVAL).
                    lblLine.SetFrame(CommonConst.INTERVAL / 4, (float)(heightOfNow + 1.3 * CommonConst.INTERVAL), (float)(ReciteDetailView.LayoutParameters.Width - 0.5 * CommonConst.INTERVAL), CommonConst.INTERVAL * 2 / 20);
                    lblLine.SetBackgroundColor(Color.Gray);
                    ReciteDetailView.AddSubview(lblLine);

                    heightOfNow = lblLine.GetRectPosition() + CommonConst.INTERVAL / 2;
                    // 例句
                    int num = 1;
                    // Examples are numbered from 1. The second sentence is placed at the first
                    // sentence's GetRectPosition, so each pair stacks directly under its number.
                    foreach (WordSampleEntity sample in entity.sampleInfo)
                    {
                        MyLabel lblNum = new MyLabel(Controller);
                        lblNum.SetFrame(CommonConst.INTERVAL / 2, heightOfNow, CommonConst.INTERVAL, CommonConst.INTERVAL);
                        lblNum.SetTextFontSizeBold(CommonConst.INTERVAL * 13 / 20);
                        lblNum.SetText(num.ToString());
                        lblNum.SetTextAlignment(GravityFlags.Center);
                        lblNum.SetBackgroundColor(Color.LightGray);
                        ReciteDetailView.AddSubview(lblNum);

                        // 英语
                        MyLabel lblEnglish = new MyLabel(Controller, sample.sentence1);
                        lblEnglish.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
                        lblEnglish.SetTextColor(Color.Gray);
                        lblEnglish.SetMultiLines();
                        lblEnglish.SetRectForAutoHeight((float)(1.7 * CommonConst.INTERVAL), heightOfNow, ReciteDetailView.LayoutParameters.Width - 3 * CommonConst.INTERVAL);
                        ReciteDetailView.AddSubview(lblEnglish);

                        // 发音按钮
                        MyButton btnRead2 = new MyButton(Controller);
                        btnRead2.SetFrame(ReciteDetailView.LayoutParameters.Width - CommonConst.INTERVAL, heightOfNow, CommonConst.INTERVAL, CommonConst.INTERVAL);
                        btnRead2.ClearBackgroundColor();
                        btnRead2.SetBackgroundImage(Resource.Drawable.speech);
                        btnRead2.Click += btnReadFrom_Click;
                        // The sample button carries the sample entity, so btnReadFrom_Click plays
                        // its sentence1 sound or speaks sentence1.
                        btnRead2.objData = sample;
                        ReciteDetailView.AddSubview(btnRead2);

                        // 日语
                        MyLabel lblJapanese = new MyLabel(Controller, sample.sentence2);
                        lblJapanese.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
                        lblJapanese.SetTextColor(Color.Blue);
                        lblJapanese.SetMultiLines();
                        lblJapanese.SetRectForAutoHeight((float)(1.7 * CommonConst.INTERVAL), lblEnglish.GetRectPosition(), ReciteDetailView.LayoutParameters.Width - 3 * CommonConst.INTERVAL);
                        ReciteDetailView.AddSubview(lblJapanese);

                        heightOfNow = lblJapanese.GetRectPosition();
                        num++;
                    }
                }
            }
            else
            {
                // 数据没找到
                MyLabel noInfoLabel = new MyLabel(Controller, LANG.getString("LANG_TITLE_DETAIL_NO_DATA"));
                noInfoLabel.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                noInfoLabel.SetFrame(CommonConst.INTERVAL, ReciteDetailView.LayoutParameters.Height / 2 - 3 * CommonConst.INTERVAL, ReciteDetailView.LayoutParameters.Width - CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                noInfoLabel.SetTextAlignment(GravityFlags.Center);
                ReciteDetailView.AddSubview(noInfoLabel);
            }
        }

        /// <summary>
        /// 句子发音的监听
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (DicTypeView != null)
            {
                Controller.SubViewClose(DicTypeView);
                DicTypeView = null;
            }
            if (DicRirekiView != null)
            {
                Controller.SubViewClose(DicRirekiView);
                DicRirekiView = null;
                return;
            }
            string word = (string)(((MyButton)sender).objData);
            //发声
            if (!string.IsNullOrEmpty(word))
            {
                speech.Start(word);
            }

        }

        /// <summary>
        /// 开始发声监听
        /// </summary>
        private void btnReadFrom_Click(object sender, EventArgs e)
        {
            // An open dictionary type view is closed, and the click still plays. If the history
            // view was open, the click only closes it and plays nothing.
            if (DicTypeView != null)
            {
                Controller.SubViewClose(DicTypeView);
                DicTypeView = null;
            }
            if (DicRirekiView != null)
            {
                Controller.SubViewClose(DicRirekiView);
                DicRirekiView = null;
                return;
            }
            object orgObj = ((MyButton)sender).objData;
            string word = string.Empty;
            string audio = string.Empty;
            // Both word rows and example sentences use this handler. Entities of any other type
            // leave word and audio empty, and nothing plays.
            if (orgObj is ReciteDetailEntity)
            {
                word = ((ReciteDetailEntity)orgObj).word;
                audio = ((ReciteDetailEntity)orgObj).wordSound;
            }
            if (orgObj is WordSampleEntity)
            {
                word = ((WordSampleEntity)orgObj).sentence1;
                audio = ((WordSampleEntity)orgObj).sentence1Sound;
            }
            
            // A recorded sound file is preferred over speech synthesis. Speech is only used when
            // there is no audio path.
            if (!string.IsNullOrEmpty(audio))
            {
                StartAudio(audio);
                return;
            }

            if (!string.IsNullOrEmpty(word))
            {
                speech.StartFrom(word);
            }
        }

        // 音频播放
        /// <summary>
        /// 音频播放关闭
        /// </summary>
        public void CloseAudio()
        {
            // Public so that the owning code can stop playback. It blocks the calling thread for
            // 300 ms after closing the player, then stops speech too.
            if (AudioPlay != null)
            {
                AudioPlay.AudioPlayerClose();
                System.Threading.Thread.Sleep(300);
                AudioPlay = null;
            }

            if (speech != null)
            {
                speech.Stop();
            }
        }

        /// <summary>
        /// 开始发声
        /// </summary>
        /// <param name="audioPath">音频路径</param>
        private void StartAudio(string audioPath)
        {
            // One player is reused until playback ends. The end callback clears AudioPlay on the
            // UI thread, so the next play creates a fresh player.
            if (AudioPlay == null) {
                AudioPlay = new AudioPlayControl(() =>
                {

                    Controller.RunOnUiThread(() =>
                    {
                        AudioPlay = null;
                    });
                }, null, null);
            }
            
            // Paths longer than 29 characters are cut at fixed offsets from the end: studentCode
            // is 13 characters starting 26 from the end, folderName 22 characters starting 29 from
            // the end, sectionInfor 3 characters starting 7 from the end, plus the last 4
            // characters. These pieces build a path under BASE_PERSONAL_PATH.
            if (audioPath.Length > 29)
            {
                string studentCode = audioPath.Substring(audioPath.Length - 26, 13);
                string folderName = audioPath.Substring(audioPath.Length - 29, 22);
                string sectionInfor = audioPath.Substring(audioPath.Length - 7, 3);
                string dirPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + studentCode + "/" + folderName;
                string newUrl = dirPath + "/" + folderName + sectionInfor + audioPath.Substring(audioPath.Length - 4);
                // The built path replaces the given one only when a file exists there. Otherwise
                // the original path is played.
                if (File.Exists(newUrl))
                {
                    audioPath = newUrl;
                }
            }
            AudioPlay.StartPlayback(audioPath);
        }
    }
}
