/*
 * Builds the online video start screen, either as a web page or natively. Natively it first reads
 * a per-user JSON history file and draws a horizontal strip of recently opened items with delete
 * buttons. It records the bottom of that block in HeightOfHead. It then fetches recommended groups
 * on a worker thread and lists them vertically below that height. Tapping a history item records
 * it in the history file and opens the detail screen, and tapping a group opens its item list.
 * Deleting a history item removes it from the file and rebuilds the whole screen, which fetches
 * the groups again.
 */
using Android.Views;
using System;
using System.Threading.Tasks;

namespace LorlaLix
{
    public class StartViewForOnlinev: BaseStartView
    {
        /// <summary>
        /// Y offset where the recommended block starts. uiConfig sets it only when history exists;
        /// otherwise it keeps its current value, which is 0 on the first build.
        /// </summary>
        float HeightOfHead;

        MyWebView resultView;

        public StartViewForOnlinev(StartViewController controller, String title) : base(controller, title)
        {
            // "0" selects the native screen. Any other value loads the web page and routes
            // JavaScript set and get calls to this view.
            if("0".Equals(Common.PageIsWebInfo.startViewForOnlinev.ispage))
            {
                // uiConfig must run first, because initForWebService places the group rows below
                // HeightOfHead.
                uiConfig();

                initForWebService();
            }
            else
            {
                uiConfigForWeb(Common.PageIsWebInfo.startViewForOnlinev.url);

                Controller.setMethodByJs = SetMethodByJs;

                Controller.getMethodByJs = GetMethodByJs;
            }
        }

        public void uiConfig()
        {
            // The history file path is per user: the fixed prefix, then the user id, then ".json".
            var filepath = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";

            FileSystem.JsonOnlinevContent onlinevEntity = FileSystem.FileSystemForOnlinevRireki.ReadJsonForRireki(filepath);

            // With a missing or empty history, nothing is drawn here and HeightOfHead is left
            // unchanged.
            if (onlinevEntity != null && onlinevEntity.Rireki != null && onlinevEntity.Rireki.Count > 0)
            {
                // Transparent button with the same frame as the header label. Its position anchors
                // both the strip and HeightOfHead.
                MyButton btn = new MyButton(Controller);

                btn.SetFrame(CommonTool.CommonConst.INTERVAL, CommonTool.CommonConst.INTERVAL, 4* CommonTool.CommonConst.INTERVAL, (float)(1.5 * CommonTool.CommonConst.INTERVAL));

                btn.ClearBackgroundColor();

                MyLabel historyLabel = new MyLabel(Controller);

                historyLabel.SetFrame(CommonTool.CommonConst.INTERVAL, CommonTool.CommonConst.INTERVAL, 4 * CommonTool.CommonConst.INTERVAL, (float)(1.5 * CommonTool.CommonConst.INTERVAL));

                historyLabel.SetText(LANG.getString("LANG_ONLINE_VIDEO_RIREKI"));

                historyLabel.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 13 / 20);

                historyLabel.SetTextAlignment(GravityFlags.Center);

                ScrollView.AddSubview(historyLabel);

                historyLabel.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));

                ScrollView.AddSubview(btn);

                MyLabel line = new MyLabel(Controller);

                // Thin grey rule whose bottom edge sits at 2.5 intervals, under the header.
                line.SetFrame(CommonTool.CommonConst.INTERVAL, (float)(2.5 * CommonTool.CommonConst.INTERVAL - CommonTool.CommonConst.INTERVAL * 2 / 20), Common.ScreenWidth - CommonTool.CommonConst.INTERVAL * 2, CommonTool.CommonConst.INTERVAL * 2 / 20);

                line.SetBackgroundColor(Android.Graphics.Color.LightGray);

                ScrollView.AddSubview(line);

                double width = Common.ScreenWidth * 0.40;

                double height = width * 0.7;

                int space_width = (int)(Common.ScreenWidth * 0.06);

                // Example with ScreenWidth 1000: cards are 400 by 280, and the strip is 280 plus
                // 1.5 intervals tall.
                MyHScrollView scrollView = new MyHScrollView(Controller, View);

                scrollView.SetFrame(CommonTool.CommonConst.INTERVAL, btn.GetRectPosition() + CommonTool.CommonConst.INTERVAL / 2, Common.ScreenWidth - 2 * CommonTool.CommonConst.INTERVAL, (float)(height + CommonTool.CommonConst.INTERVAL * 3 / 2));

                ScrollView.AddSubview(scrollView);

                if (onlinevEntity != null && onlinevEntity.Rireki != null)
                {
                    for (int i = 0; i < onlinevEntity.Rireki.Count; i++)
                    {
                        addOnlinevRirekiInfoToScreen(scrollView, i, onlinevEntity.Rireki[i], true);
                    }
                }

                // Bottom of the history block: the button's GetRectPosition(), plus the card
                // height, plus 6% of the screen width, plus half an interval.
                HeightOfHead = btn.GetRectPosition() + (float)height + space_width + CommonTool.CommonConst.INTERVAL / 2;
            }
        }

        /// <summary>
        /// Fetches the groups for the current country off the UI thread, then draws the header and
        /// rows on the UI thread. HeightOfHead is read when the callback runs. On a null or empty
        /// result, only the indicator is stopped.
        /// </summary>
        public void initForWebService()
        {
            var indicatorView = new MyActivityIndicatorView(Controller, ScrollView);

            Task.Run(() =>
            {
                var entityList = WebOnvService.getOnlinevGrpInfoList(Controller, Common.Country.ToString());

                Controller.RunOnUiThread(() =>
                {
                    indicatorView.StopAnimating();

                    if (entityList != null && entityList.Count > 0)
                    {
                        MyButton btn = new MyButton(Controller);

                        // The header label, transparent button and rule are all offset by
                        // HeightOfHead, so they follow the history block or start at its current
                        // value.
                        btn.SetFrame(CommonTool.CommonConst.INTERVAL, HeightOfHead, 5 * CommonTool.CommonConst.INTERVAL, (float)(1.5 * CommonTool.CommonConst.INTERVAL));

                        btn.ClearBackgroundColor();

                        MyLabel label = new MyLabel(Controller);

                        label.SetFrame(CommonTool.CommonConst.INTERVAL, HeightOfHead + (float)(0.5 * CommonTool.CommonConst.INTERVAL), 5 * CommonTool.CommonConst.INTERVAL, (float)(1.5 * CommonTool.CommonConst.INTERVAL));

                        label.SetText(LANG.getString("LANG_ONLINE_VIDEO_RECOMMEND"));

                        label.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 13 / 20);

                        label.SetTextAlignment(GravityFlags.Center);

                        ScrollView.AddSubview(label);

                        label.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));

                        ScrollView.AddSubview(btn);

                        MyLabel line = new MyLabel(Controller);

                        line.SetFrame(CommonTool.CommonConst.INTERVAL, HeightOfHead + 2 * CommonTool.CommonConst.INTERVAL, Common.ScreenWidth - CommonTool.CommonConst.INTERVAL * 2, CommonTool.CommonConst.INTERVAL * 2 / 20);

                        line.SetBackgroundColor(Android.Graphics.Color.LightGray);

                        ScrollView.AddSubview(line);

                        

                        for (int i = 0; i < entityList.Count; i++)
                        {
                            addOnlinevGrpInfoToScreen(i, entityList[i]);
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Adds group row i at y = 1.5 intervals + HeightOfHead + i * (height + spacing) + spacing.
        /// With ScreenWidth 1000, height is 280 and spacing is 60, so row 1 sits 400 + 1.5
        /// intervals below HeightOfHead. The picture goes straight onto ScrollView at that y. The
        /// full-width clickable scView holds the overlay and texts in its own coordinates.
        /// </summary>
        private void addOnlinevGrpInfoToScreen(int i, FileSystem.OnlinevGrpEntity entity)
        {
            double width = Common.ScreenWidth * 0.40;

            double height = width * 0.7;

            int space_width = (int)(Common.ScreenWidth * 0.06);

            int pic_size = (int)(CommonTool.CommonConst.INTERVAL / 4);

            int pic_size2 = (int)(CommonTool.CommonConst.INTERVAL / 2);

            MyView scView = new MyView(Controller);

            scView.ClearBackgroundColor();

            // scView starts at x 0, so its children's x values line up with picView's x on
            // ScrollView.
            scView.SetFrame(0, 1.5f * CommonTool.CommonConst.INTERVAL + HeightOfHead + i * ((float)height + space_width) + space_width, Common.ScreenWidth, (float)height);

            scView.objData = entity;

            scView.Click += grpPicBtn_Click;
            
            MyImageView picView = new MyImageView(Controller);

            picView.SetImageFromFile(Resource.Drawable.b9b9b9);

            picView.SetBackgroundColor(Android.Graphics.Color.White);

            picView.SetBorderInfo(CommonTool.CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);

            BaseService.ShowUriPictureAsync(entity.onlineGrpPic, picView, CommonTool.CommonConst.LOAD_TYPE_UIIMG_FULL);

            // Same y as scView, so the picture sits inside the row's band.
            picView.SetFrame(space_width, 1.5f * CommonTool.CommonConst.INTERVAL + HeightOfHead + i * ((float)height + space_width) + space_width, (float)width, (float)height);

            ScrollView.AddSubview(picView);

            MyLabel shadeLabel = new MyLabel(Controller);

            // Half-transparent dark shade over the picture's right two fifths. It holds the count
            // text above the middle and the heart icon below it.
            shadeLabel.SetFrame(space_width + (float)(width * 3 / 5), 0, (float)(width * 2 / 5), (float)height);

            shadeLabel.SetBackgroundColor(Android.Graphics.Color.Argb(125, 0, 0, 0));

            scView.AddSubview(shadeLabel);

            MyLabel textView = new MyLabel(Controller);

            textView.SetFrame(space_width + (float)(width * 3 / 5), (float)height / 2 - CommonTool.CommonConst.INTERVAL, (float)(width * 2 / 5), CommonTool.CommonConst.INTERVAL);

            textView.ClearBackgroundColor();

            textView.SetTextColor(Android.Graphics.Color.White);

            textView.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 12 / 20);

            textView.SetText(entity.kiniiriCount);

            textView.SetTextAlignment(GravityFlags.Center);

            scView.AddSubview(textView);

            MyImageView lovePicView = new MyImageView(Controller);

            lovePicView.SetImageFromFile(Resource.Drawable.love);

            lovePicView.SetFrame(space_width + (float)(width * 4 / 5) - CommonTool.CommonConst.INTERVAL / 2, (float)height / 2, CommonTool.CommonConst.INTERVAL, CommonTool.CommonConst.INTERVAL);

            scView.AddSubview(lovePicView);

            MyLabel titleLabel = new MyLabel(Controller);

            titleLabel.SetText(entity.title);

            titleLabel.SetTextColor(Android.Graphics.Color.Gray);

            titleLabel.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 15 / 20);

            // The title and the five-line content fill the space to the right of the picture. The
            // title takes the top interval and the content the rest of the row height.
            titleLabel.SetFrame((float)(space_width + width + CommonTool.CommonConst.INTERVAL * 5 / 20), 0, Common.ScreenWidth - 2 * space_width - (float)width, CommonTool.CommonConst.INTERVAL);

            scView.AddSubview(titleLabel);

            MyLabel contentLabel = new MyLabel(Controller);

            contentLabel.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 13 / 20);

            contentLabel.SetText(entity.content);

            contentLabel.SetTextColor(Android.Graphics.Color.Gray);

            contentLabel.SetTextAlignment(GravityFlags.Left | GravityFlags.Top);

            contentLabel.SetSingleLine(false);

            contentLabel.SetLines(5);

            contentLabel.SetFrame((float)(space_width + width + CommonTool.CommonConst.INTERVAL * 5 / 20), CommonTool.CommonConst.INTERVAL, Common.ScreenWidth - 2 * space_width - (float)width, (float)height - CommonTool.CommonConst.INTERVAL);

            scView.AddSubview(contentLabel);

            ScrollView.AddSubview(scView);
        }

        /// <summary>
        /// Adds history card i to the strip at x = i * (0.40 + 0.03) * ScreenWidth; with
        /// ScreenWidth 1000, card 1 starts at 430. A delete button covers the card's top-right
        /// quarter: half the card width wide and a quarter of it high. A two-line title sits just
        /// below the card.
        /// </summary>
        private void addOnlinevRirekiInfoToScreen(MyHScrollView scrollView, int i, FileSystem.OnlinevDetailEntity entity, bool isCanDelete)
        {
            double width = Common.ScreenWidth * 0.40;

            double height = width * 0.7;

            int space_width = (int)(Common.ScreenWidth * 0.03);

            float pic_size = CommonTool.CommonConst.INTERVAL / 4;

            float height_size = 1.5f * CommonTool.CommonConst.INTERVAL;

            int space_v = i;

            MyImageButton btnDetailListInfo = new MyImageButton(Controller);

            btnDetailListInfo.SetBackgroundColor(Android.Graphics.Color.White);

            btnDetailListInfo.SetBorderInfo(CommonTool.CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);

            btnDetailListInfo.objData = entity;

            btnDetailListInfo.SetImageWithFile(Resource.Drawable.b9b9b9);

            BaseService.ShowUriPictureAsync(entity.bookPic, btnDetailListInfo, CommonTool.CommonConst.LOAD_TYPE_UIBTN);

            btnDetailListInfo.SetFrame(space_v * ((float)width + space_width), 0, (float)width, (float)height);

            btnDetailListInfo.Click += rirekiPicBtn_Click;

            scrollView.AddSubview(btnDetailListInfo);

            MyButton btnDelete = new MyButton(Controller);

            btnDelete.ClearBackgroundColor();

            btnDelete.SetFrame(space_v * ((float)width + space_width) + (float)width / 2, 0, (float)width / 2, (float)width / 4);

            // Only a deletable card gets the entity and the click handler; otherwise the button
            // just shows a different image.
            if(isCanDelete)
            {
                btnDelete.objData = entity;

                btnDelete.SetBackgroundImage(Resource.Drawable.delete4);

                btnDelete.Click += deleteBtn_Click;
            }
            else
            {
                btnDelete.SetBackgroundImage(Resource.Drawable.delete3);
            }

            

            scrollView.AddSubview(btnDelete);
            

            MyLabel labelDetailListInfo = new MyLabel(Controller, entity.title);

            labelDetailListInfo.SetTextColor(Android.Graphics.Color.Gray);

            labelDetailListInfo.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 10 / 20);

            labelDetailListInfo.SetSingleLine(false);

            labelDetailListInfo.SetLines(2);

            labelDetailListInfo.SetTextAlignment(GravityFlags.Top);

            labelDetailListInfo.SetFrame(space_v * ((float)width + space_width), (float)height + pic_size, (float)width, height_size);
            
            scrollView.AddSubview(labelDetailListInfo);
        }

        /// <summary>
        /// Removes the entry matching the group code, section and sn from the history file. It then
        /// clears ScrollView and rebuilds both blocks, which fetches the groups again.
        /// </summary>
        private void deleteBtn_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;

            FileSystem.OnlinevDetailEntity entity = (FileSystem.OnlinevDetailEntity)btn.objData;

            var filepath = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";

            FileSystem.FileSystemForOnlinevRireki.RemoveJsonForRireki(filepath, entity.onlineGrpCd, entity.sectionBang, entity.snBang);

            // The recommended rows are cleared too, since their y depends on HeightOfHead, which
            // uiConfig may change.
            ScrollView.RemoveAllViews();

            uiConfig();

            initForWebService();
        }

        /// <summary>
        /// Hands the tapped group entity to the controller as ObjectData, marks the mode as
        /// ONLINEV_START and segues to the item list.
        /// </summary>
        private void grpPicBtn_Click(object sender, EventArgs e)
        {
            MyView btn = (MyView)sender;

            Controller.ObjectData = btn.objData;

            Controller.ScreenMode = "ONLINEV_START";

            Controller.PerformSegue("to_detail_list", Controller);
        }

        /// <summary>
        /// Unlike the item list screen, this passes only the single tapped entity as ObjectData. It
        /// writes the entity to the user's history file before leaving.
        /// </summary>
        private void rirekiPicBtn_Click(object sender, EventArgs e)
        {
            MyImageButton btn = (MyImageButton)sender;

            Controller.ObjectData = btn.objData;

            var filepath = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";
                            
            FileSystem.FileSystemForOnlinevRireki.WriteJsonForRireki(filepath, Common.UserId, (FileSystem.OnlinevDetailEntity)Controller.ObjectData);

            Controller.ScreenMode = "ONLINEV_START";

            Controller.PerformSegue("to_detail", Controller);
        }
    }
}
