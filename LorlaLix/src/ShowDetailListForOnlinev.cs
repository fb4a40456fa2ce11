/*
 * Shows the items of one online video group, either as a web page or as a native list. In native
 * mode the group comes from the controller's ObjectData. A worker thread fetches the group's
 * sections and then its items, and each result is drawn on the UI thread. Sections appear as a
 * horizontal strip of picture cards, headed by an "all" card. Tapping a card redraws the vertical
 * item list in ScrollView with only that section's items. Tapping an item passes the full item
 * list and the tapped item's index to the controller and segues to the detail screen.
 */
using Android.Views;
using Android.Widget;
using FileSystem;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorlaLix
{
    public class ShowDetailListForOnlinev: BaseShowDetailList
    {
        /// <summary>
        /// Horizontal section strip. It is built only when the service returns more than one
        /// section, so otherwise it stays null and there are no section cards to tap.
        /// </summary>
        private MyHScrollView ScrollSection;

        public ShowDetailListForOnlinev(RelativeLayout view, BaseController controller, String title) : base(view, controller, title)
        {
            // Any ispage value other than "0" selects web mode: the page URL is loaded and
            // JavaScript calls are routed to SetMethodByJs. "0" builds the native list.
            if(!"0".Equals(Common.PageIsWebInfo.showListForOnlinev.ispage))
            {
                uiConfigForWeb(Common.PageIsWebInfo.showListForOnlinev.url);

                Controller.setMethodByJs = SetMethodByJs;
            }
            else
            {
                // ObjectData is turned into text with ToString() and parsed as a group entity.
                // When it parses to null, nothing is drawn or fetched.
                OnlinevGrpEntity entity = JsonConvert.DeserializeObject<OnlinevGrpEntity>(controller.ObjectData.ToString());

                if (entity != null)
                {
                    uiConfig(entity);

                    getOnlinevListFromWebService(entity.countyCd, entity.onlineGrpCd);
                }
            }            
        }

        /// <summary>
        /// Every item of the group, in service order. It is filtered only on screen, so indexes
        /// passed to the detail screen refer to this full list.
        /// </summary>
        private List<FileSystem.OnlinevDetailEntity> listInfo { get; set; }

        /// <summary>
        /// Sections of the group. addItems looks up each item's section title here and treats null
        /// as no sections.
        /// </summary>
        private List<FileSystem.OnlinevSectionEntity> listSection { get; set; }

        public void uiConfig(FileSystem.OnlinevGrpEntity entity)
        {
            SetTitleText(entity.title);
        }

        /// <summary>
        /// Runs the two service calls in order on a worker thread and posts each result to the UI
        /// thread. listSection is assigned before the items are fetched, so when items are drawn
        /// addItems can resolve their section titles.
        /// </summary>
        public void getOnlinevListFromWebService(String countryCd, String grpCd)
        {
            var indicatorView = new MyActivityIndicatorView(Controller, ScrollView);

            Task.Run(() =>
            {
                listSection = WebOnvService.getSectionListInfoByGrpCd(Controller, countryCd, grpCd);

                Controller.RunOnUiThread(() =>
                {
                    // A single section gives nothing to filter, so the strip is shown only for two
                    // or more sections.
                    if (listSection != null && listSection.Count > 1)
                    {
                        // Example with ScreenWidth 1000: cards are 400 wide and 280 tall, and the
                        // strip is 280 + 60 = 340 tall.
                        float width = (float)(Common.ScreenWidth * 0.40);

                        double height = width * 0.7;

                        int space_width = (int)(Common.ScreenWidth * 0.06);

                        ScrollSection = new MyHScrollView(Controller, View);

                        ScrollSection.SetFrame(CommonTool.CommonConst.INTERVAL, CommonTool.CommonConst.INTERVAL / 2, Common.ScreenWidth - 2 * CommonTool.CommonConst.INTERVAL, (float)height + space_width);

                        // Synthetic first card with sectionBang "0", which sectionBtn_Click reads
                        // as "show every item". Real sections go to positions 1 through Count.
                        FileSystem.OnlinevSectionEntity entityAll = new FileSystem.OnlinevSectionEntity();
                        entityAll.sectionBang = "0";
                        entityAll.title = LANG.getString("LANG_DETAIL_VIEW_TTL_ALL");

                        addSectionItems(ScrollSection, width, 0, entityAll);
                        
                        for(int i = 0; i < listSection.Count; i ++)
                        {
                            addSectionItems(ScrollSection, width, i + 1, listSection[i]);
                        }

                        View.AddSubview(ScrollSection);

                        // Moves the item list below the strip and shrinks its height by the
                        // strip's height, the strip's top and three intervals.
                        ScrollView.SetFrame(0, ScrollSection.GetRectPosition() + CommonTool.CommonConst.INTERVAL, Common.ScreenWidth, View.LayoutParameters.Height - (ScrollSection.LayoutParameters.Height + ScrollSection.GetY() + 3 * CommonTool.CommonConst.INTERVAL));
                    }
                });

                listInfo = WebOnvService.getOnlinevDetailListInfo(Controller, countryCd, grpCd, String.Empty);

                Controller.RunOnUiThread(() =>
                {
                    // The indicator stops only here, once the items arrive, even if the sections
                    // were drawn earlier.
                    indicatorView.StopAnimating();

                    if (listInfo != null && listInfo.Count > 0)
                    {
                        for (int i = 0; i < listInfo.Count; i++)
                        {
                            addItems(i, listInfo[i]);
                        }
                    }
                });
            });
        }
        
        /// <summary>
        /// Adds row i to ScrollView: a button with the picture on the left, the section title on
        /// the upper half and the two-line item title on the lower half. The row's y is i * (height
        /// + spacing). With INTERVAL 40, pictures are 200 by 140 and rows are 160 apart, so row 3
        /// starts at 480. Callers pass consecutive i from 0, so rows pack without gaps.
        /// </summary>
        private void addItems(int i, FileSystem.OnlinevDetailEntity entity)
        {
            double width = CommonTool.CommonConst.INTERVAL * 5;

            double height = width * 0.7;

            int space_width = (int)(CommonTool.CommonConst.INTERVAL * 10 / 20);

            MyButton bView = new MyButton(Controller, ScrollView);

            bView.SetFrame(CommonTool.CommonConst.INTERVAL, i * ((float)height + space_width), ScrollView.LayoutParameters.Width - 2 * CommonTool.CommonConst.INTERVAL, (float)height);

            bView.Click += bookPicBtn_Click;

            bView.objData = entity;

            ScrollView.AddSubview(bView);

            MyImageView picView = new MyImageView(Controller);

            // Placeholder shown until the URI picture finishes loading asynchronously.
            picView.SetImageFromFile(Resource.Drawable.b9b9b9);

            picView.SetFrame(0, 0, (float)width, (float)height);

            picView.SetBackgroundColor(Android.Graphics.Color.White);

            picView.SetBorderInfo(CommonTool.CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);

            BaseService.ShowUriPictureAsync(entity.bookPic, picView, CommonTool.CommonConst.LOAD_TYPE_UIIMG_FULL);

            bView.AddSubview(picView);

            MyLabel label1 = new MyLabel(Controller);

            label1.SetFrame((float)width + CommonTool.CommonConst.INTERVAL * 5 / 20, 0, (float)(bView.LayoutParameters.Width - (width + CommonTool.CommonConst.INTERVAL * 5 / 20)), (float)(height / 2));

            // If several sections match, the last match sets the text. With no match, label1 keeps
            // no text.
            foreach(var s in listSection ?? new List<FileSystem.OnlinevSectionEntity>())
            {
                if(entity.sectionBang.Equals(s.sectionBang))
                {
                    label1.Text = " " + s.title;
                }
            }

            label1.SetTextColor(Android.Graphics.Color.Gray);

            label1.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 255, 255));

            label1.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 15 / 20);

            bView.AddSubview(label1);

            MyLabel label2 = new MyLabel(Controller);

            label2.SetFrame((float)width + CommonTool.CommonConst.INTERVAL / 4, (float)(height / 2), (float)(bView.LayoutParameters.Width - (width + CommonTool.CommonConst.INTERVAL / 4)), (float)(height / 2));

            label2.Text = " " + entity.title;

            label2.SetTextColor(Android.Graphics.Color.Gray);

            label2.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 14 / 20);

            label2.SetBackgroundColor(Android.Graphics.Color.Rgb(221, 255, 255));

            label2.SetSingleLine(false);

            label2.SetLines(2);

            bView.AddSubview(label2);
        }

        /// <summary>
        /// Passes the whole listInfo as ObjectData and the tapped item's index within it, as a
        /// string, in YqrCode. The index therefore points into the full list even while a section
        /// filter is on.
        /// </summary>
        private void bookPicBtn_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;

            FileSystem.OnlinevDetailEntity info = (FileSystem.OnlinevDetailEntity)btn.objData;

            Controller.ObjectData = listInfo;

            Controller.YqrCode = listInfo.IndexOf((FileSystem.OnlinevDetailEntity)btn.objData).ToString();

            Controller.PerformSegue("to_detail", Controller);
        }

        /// <summary>
        /// Adds strip card i: a picture at x = i * (0.40 + 0.03) * ScreenWidth, with a centred
        /// title below it. With ScreenWidth 1000, card 2 starts at x 860. Card 0, the "all" card,
        /// starts out selected with a thick red border, and the others get a thin grey one.
        /// </summary>
        private void addSectionItems(MyHScrollView scrollSection, float btnWidth, int i, FileSystem.OnlinevSectionEntity entity)
        {
            double width = Common.ScreenWidth * 0.40;

            double height = width * 0.7;

            int space_width = (int)(Common.ScreenWidth * 0.03);

            int pic_size = (int)(CommonTool.CommonConst.INTERVAL / 4);

            int pic_size2 = (int)(CommonTool.CommonConst.INTERVAL);

            int space_v = i;

            MyImageView btnSectionInfo = new MyImageView(Controller);

            btnSectionInfo.SetFrame(space_v * ((float)width + space_width), 0, (float)width, (float)height);

            btnSectionInfo.objData = entity;

            btnSectionInfo.SetBackgroundColor(Android.Graphics.Color.White);

            if(i == 0)
            {
                btnSectionInfo.SetImageFromFile(Resource.Drawable.b9bcbb);

                btnSectionInfo.SetBorderInfo(CommonTool.CommonConst.INTERVAL * 2 / 20, Android.Graphics.Color.Red);
            }
            else
            {
                btnSectionInfo.SetImageFromFile(Resource.Drawable.b9b9b9);

                btnSectionInfo.SetBorderInfo(CommonTool.CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);
            }

            BaseService.ShowUriPictureAsync(entity.bookPic, btnSectionInfo, CommonTool.CommonConst.LOAD_TYPE_UIIMG_FULL);

            btnSectionInfo.Click += sectionBtn_Click;

            scrollSection.AddSubview(btnSectionInfo);

            MyLabel labelDetailListInfo = new MyLabel(Controller, entity.title);

            labelDetailListInfo.SetTextColor(Android.Graphics.Color.Gray);

            labelDetailListInfo.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 10 / 20);

            labelDetailListInfo.SetTextAlignment(GravityFlags.Center);

            labelDetailListInfo.SetFrame(space_v * ((float)width + space_width), (float)height + pic_size, (float)width, (float)pic_size2);

            scrollSection.AddSubview(labelDetailListInfo);
        }

        /// <summary>
        /// Marks the tapped card as selected, empties the item list and redraws it. sectionBang "0"
        /// shows all items; any other value shows only the matching ones.
        /// </summary>
        private void sectionBtn_Click(object sender, EventArgs e)
        {
            // Returns early when the item list container does not exist yet.
            if (ScrollView.ForAddViews == null)
            {
                return;
            }

            MyImageView sectionBtn = (MyImageView)sender;

            FileSystem.OnlinevSectionEntity data = (FileSystem.OnlinevSectionEntity)sectionBtn.objData;

            // Only image views are cards, so the strip's labels are skipped. The tapped card gets
            // the thick red border and every other card the thin grey one.
            for (int j = 0; j < ScrollSection.ForAddViews.ChildCount; j++)
            {
                Android.Views.View tmpView = ScrollSection.ForAddViews.GetChildAt(j);

                if(tmpView is MyImageView)
                {
                    ((MyImageView)tmpView).SetBackgroundColor(Android.Graphics.Color.White);

                    if(((MyImageView)tmpView).Equals(sectionBtn))
                    {
                        ((MyImageView)tmpView).SetBorderInfo(CommonTool.CommonConst.INTERVAL * 2 / 20, Android.Graphics.Color.Red);
                    }
                    else
                    {
                        ((MyImageView)tmpView).SetBorderInfo(CommonTool.CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);
                    }
                }
            }

            for (int i = 0; i < ScrollSection.ForAddViews.ChildCount; i ++)
            {
                Android.Views.View tmpView = ScrollSection.ForAddViews.GetChildAt(i);

                if (tmpView is MyImageView)
                {
                    ((MyImageView)tmpView).SetBackgroundColor(Android.Graphics.Color.White);

                    if (((MyImageView)tmpView).Equals(sectionBtn))
                    {
                        ((MyImageView)tmpView).SetBorderInfo(CommonTool.CommonConst.INTERVAL * 2 / 20, Android.Graphics.Color.Red);
                    }
                    else
                    {
                        ((MyImageView)tmpView).SetBorderInfo(CommonTool.CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);
                    }
                }
            }

            // Clears the old rows so the redraw starts again at row 0.
            ScrollView.ForAddViews.RemoveAllViews();

            if (listInfo != null && listInfo.Count > 0)
            {
                int count = 0;

                if ("0".Equals(data.sectionBang))
                {
                    for (int i = 0; i < listInfo.Count; i++)
                    {
                        addItems(i, listInfo[i]);

                        count++;
                    }
                }
                else
                {
                    // count, not i, is the row index, so matching items stack from the top. For
                    // example, matches at positions 1 and 4 become rows 0 and 1.
                    for (int i = 0; i < listInfo.Count; i++)
                    {
                        if (listInfo[i].sectionBang.Equals(data.sectionBang))
                        {
                            addItems(count, listInfo[i]);

                            count++;
                        }
                    }
                }
            }
        }
    }
}
