/*
 * Builds the "other tools" start screen, either as a native list of tool buttons or as a web page,
 * depending on Common.PageIsWebInfo. Each button carries a ToolsEntity in objData. One shared
 * click handler reads its toolType, sets the controller's ScreenMode and data, performs a segue,
 * and then writes the tool to the tools history file. A static notification badge is created only
 * for a "map" entry and is updated through UpdateForNotification.
 */
using System;
using Android.Views;
using FileSystem;
using CommonTool;

namespace LorlaLix
{
    public class StartViewForOther : BaseStartView
    {
        /// <summary>
        /// Height of one row, set in the constructor as 5 × INTERVAL; all button, icon and label
        /// sizes are derived from it.
        /// </summary>
        float LineHeight;
        /// <summary>
        /// Because the field is static, all instances share one badge, and the most recently
        /// created one replaces the last. It stays null until a "map" button is added, and until
        /// then UpdateForNotification does nothing.
        /// </summary>
        static MyLabel lblNotifi;
        MyWebView resultView;

        public StartViewForOther(StartViewController controller, string title)
            : base(controller, title)
        {
            // This must be set before uiConfig runs, because the layout depends on it.
            this.LineHeight = CommonTool.CommonConst.INTERVAL * 5;
            //ページ直接表示ではない場合
            if ("0".Equals(Common.PageIsWebInfo.startViewForOther.ispage))
            {
                // An ispage value of "0" builds the native buttons. Any other value loads the
                // configured URL instead.
                uiConfig();
            }
            else
            {
                uiConfigForWeb(Common.PageIsWebInfo.startViewForOther.url);
                // Registers this view's handlers on the controller so that calls from page script
                // are routed to this view.
                Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);
                Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);
            }
        }

        //画面を設定する
        public void uiConfig()
        {
            // count is incremented after each call, so the buttons take rows 0 to 3 in the order
            // of the calls below.
            int count = 0;
            // 「3.辞書」を画面に追加する
            addOtherToolToScreen(count++, Resource.Drawable.dic, LANG.getString("LANG_OTHER_TODIC"), "dic");
            // 「4.翻訳」を画面に追加する
            addOtherToolToScreen(count++, Resource.Drawable.trans, LANG.getString("LANG_OTHER_TOTRANS"), "trans");
            // 「5.家庭学習支援」を画面に追加する
            addOtherToolToScreen(count++, Resource.Drawable.homework, LANG.getString("LANG_OTHER_HOMEWORK"), "12");
            // 「6.暗記力」を画面に追加する
            addOtherToolToScreen(count++, Resource.Drawable.recite, LANG.getString("LANG_OTHER_RECITE"), "recite");
        }

        //ボタンを画面に追加する
        private void addOtherToolToScreen(int count, int pic, string name, object entity)
        {
            //エンティティを設定する
            ToolsEntity t = new ToolsEntity();
            // The click handler matches toolType with Equals; the homework entry uses "12" rather
            // than a word.
            t.toolIcon = pic;
            t.toolType = entity;
            t.toolName = name;
            //ボタンを作る
            double imgHeight = LineHeight;
            //ボタンの高さ
            double btnHeight = LineHeight - 2 * CommonTool.CommonConst.INTERVAL;
            //ボタン
            MyButton bookPicBtn = new MyButton(Controller, ScrollView);
            bookPicBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));
            bookPicBtn.SetBorderInfo(0, Android.Graphics.Color.DarkGray, 0);
            bookPicBtn.objData = t;
            // Rows are btnHeight (3 × INTERVAL) tall with an INTERVAL gap. For example, with
            // INTERVAL 10, row 2 starts at y = 2 × 40 + 10 = 90.
            bookPicBtn.SetFrame(0, (int)(count * (btnHeight + CommonTool.CommonConst.INTERVAL) + CommonTool.CommonConst.INTERVAL), View.LayoutParameters.Width, (int)btnHeight);
            bookPicBtn.Click += new EventHandler(bookPicBtn_Click);
            ScrollView.AddSubview(bookPicBtn);
            //書籍のイメージ
            MyImageView bookPicImgView = new MyImageView(Controller);
            // The icon sits INTERVAL from the left edge, LineHeight wide and btnHeight tall.
            bookPicImgView.SetFrame(CommonTool.CommonConst.INTERVAL, 0, (int)imgHeight, (int)btnHeight);
            bookPicImgView.SetImageFromFile(pic);
            bookPicBtn.AddSubview(bookPicImgView);
            //吹き出しを追加する
            if ("map".Equals(entity))
            {
                lblNotifi = new MyLabel(Controller);
                // The badge is an INTERVAL-sized square placed just right of the icon and hidden
                // until a count arrives.
                lblNotifi.SetFrame(bookPicImgView.LayoutParameters.Width, 0, CommonConst.INTERVAL, CommonConst.INTERVAL);
                lblNotifi.SetBackgroundColor(Android.Graphics.Color.Red);
                lblNotifi.SetBorderInfo(0, Android.Graphics.Color.Red, CommonConst.INTERVAL * 8 / 20);
                lblNotifi.SetTextColor(Android.Graphics.Color.White);
                lblNotifi.SetTextAlignment(GravityFlags.Center);
                lblNotifi.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
                lblNotifi.SetHidden(true);
                bookPicBtn.AddSubview(lblNotifi);
            }
            //説明のラベル
            MyLabel infoLabel = new MyLabel(Controller);
            infoLabel.Text = name;
            infoLabel.SetTextColor(Android.Graphics.Color.Gray);
            infoLabel.SetTextFontSize(CommonTool.CommonConst.INTERVAL);
            // The label starts after the icon plus two gaps (with INTERVAL 10, x = 70) and fills
            // the remaining scroll view width.
            infoLabel.SetFrame((int)(2 * CommonTool.CommonConst.INTERVAL + imgHeight), 0, (int)(ScrollView.LayoutParameters.Width - (2 * CommonTool.CommonConst.INTERVAL + imgHeight)), (int)btnHeight);
            bookPicBtn.AddSubview(infoLabel);
        }
        /// <summary>
        /// 通知件数を表示する
        /// </summary>
        /// <param name="count">件数</param>
        public void UpdateForNotification(string count)
        {
            if (lblNotifi != null)
            {
                lblNotifi.Text = count;
                // The badge is hidden for null, empty or "0", and shown for any other text.
                if (!string.IsNullOrEmpty(count) && !count.Equals("0")) lblNotifi.SetHidden(false);
                else lblNotifi.SetHidden(true);
            }
        }

        private void bookPicBtn_Click(Object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;
            // The casts rely on the sender being a MyButton built by addOtherToolToScreen, whose
            // objData holds a ToolsEntity.
            ToolsEntity obj = (ToolsEntity)btn.objData;

            // After whichever branch matches, the entity is written to the tools history file;
            // this also happens for a type that no branch matches.
            if (obj.toolType.Equals("map"))
            {
                Controller.PerformSegue("to_map", Controller);//ToMap
            }
            //辞書
            else if (obj.toolType.Equals("dic"))
            {
                // ScreenMode is set before the segue so that the destination screen can read it.
                Controller.ScreenMode = CommonConst.START_FOR_DICTIONARY;//Set
                Controller.PerformSegue("to_set", Controller);
            }
            //翻訳
            else if (obj.toolType.Equals("trans"))
            {
                Controller.ScreenMode = CommonConst.START_FOR_TRANSLATOR;//Set
                Controller.PerformSegue("to_set", Controller);
            }
            //家庭学習支援
            else if (obj.toolType.Equals("12"))
            {
                Controller.ScreenMode = CommonConst.START_FOR_HOMEWORK;
                //家庭学習サポートサイトのJSON FILE調べ
                Controller.ObjectData = FileSystemForHomework.ReadJsonForHwkBookInfo(CommonFileNameConst.JSON_PATH_HOMEWORK);
                Controller.PerformSegue("to_hwk", Controller);
            }
            //記憶カ
            else if (obj.toolType.Equals("recite"))
            {
                // Recite uses the literal mode "recite" and the same "to_set" segue as the
                // dictionary and translator.
                Controller.ScreenMode = "recite";
                Controller.PerformSegue("to_set", Controller);
            }

            //検索歴に書き込む
            FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, obj);
        }
    }
}
