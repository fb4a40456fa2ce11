/*
 * Builds the "my" menu inside the base view's scroll view: a header with the user's picture and
 * nickname, then a column of rows. Each row opens the settings screen with a screen mode. uiConfig
 * must add the header first, because addUserInfo sets HeightOfHead, the top of the first row. A
 * tapped row copies its screen mode string into the controller's ScreenMode and performs the
 * "to_set" segue. The notification row also carries a count badge that UpdateForNotification shows
 * or hides.
 */
using System;
using Android.Graphics;
using Android.Views;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// マイメニュー：ユーザー（ニックネーム・アイコン）と設定画面への項目
    /// </summary>
    public class StartViewForMy : BaseStartView
    {
        /// <summary>
        /// Row height, set in the constructor before uiConfig uses it.
        /// </summary>
        private float LineHeight;
        private float HeightOfHead;
        /// <summary>
        /// Badge on the notification row; null until that row is added.
        /// </summary>
        private MyLabel lblNotifi;

        public StartViewForMy(StartViewController controller, string title) : base(controller, title)
        {
            LineHeight = CommonConst.INTERVAL * 2.5f;
            uiConfig();
        }

        //画面を設定する
        public void uiConfig()
        {
            addUserInfo();

            // Rows appear top to bottom in call order, since count gives each its slot.
            int count = 0;
            addItemForMy(LANG.getString("LANG_SET_TTL_PERSONAL"), CommonConst.START_FOR_PERSONAL, count++);
            addItemForMy(LANG.getString("LANG_TITLE_NOTIFICATION"), CommonConst.START_FOR_NOTIFICATION, count++);
            addItemForMy(LANG.getString("LANG_USER_SETTING"), CommonConst.START_FOR_SETTING, count++);
            addItemForMy(LANG.getString("LANG_USER_HELP"), CommonConst.START_FOR_INFORMATION, count++);
            addItemForMy(LANG.getString("LANG_VERSION_INFO"), CommonConst.START_FOR_VERSION, count++);
            addItemForMy(LANG.getString("LANG_ABOUT_US"), CommonConst.START_FOR_ABOUTUS, count++);
            addItemForMy(LANG.getString("LANG_TITLE_PRIVACY"), CommonConst.START_FOR_PRIVACY, count++);
        }

        // ユーザーのアイコンとニックネーム
        private void addUserInfo()
        {
            // With INTERVAL 20 the header is 100 high, the picture is 80 square at (20, 10), and
            // the name label starts at x 120 with a width of the View width minus 140.
            float height = CommonConst.INTERVAL * 5;
            MyView userView = new MyView(Controller);
            userView.SetFrame(0, 0, View.LayoutParameters.Width, height);
            userView.SetBackgroundColor(Color.Rgb(238, 255, 255));
            ScrollView.AddSubview(userView);

            MyImageView userPic = new MyImageView(Controller);
            userPic.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL / 2, height - CommonConst.INTERVAL, height - CommonConst.INTERVAL);
            userPic.SetBorderInfo(0, Color.Gray, CommonConst.INTERVAL / 3);
            userView.AddSubview(userPic);
            // The picture is loaded from its URI only for a logged-in user who has one; otherwise
            // a bundled placeholder is shown.
            if (Common.IsLogin && !string.IsNullOrEmpty(Common.UserInfoApp.userPic))
            {
                BaseService.ShowUriPictureAsync(Common.UserInfoApp.userPic, userPic, CommonConst.LOAD_TYPE_UIIMG);
            }
            else
            {
                userPic.SetImageFromFile(Resource.Drawable.account_circle_grey_512_11);
            }

            MyLabel lblName = new MyLabel(Controller);
            lblName.SetFrame(height + CommonConst.INTERVAL, 0, View.LayoutParameters.Width - height - 2 * CommonConst.INTERVAL, height);
            lblName.SetTextFontSizeBold(CommonConst.INTERVAL * 17 / 20);
            lblName.SetText(Common.IsLogin ? Common.UserInfoApp.nickName : LANG.getString("LANG_MSG_NOT_LOGIN"));
            userView.AddSubview(lblName);

            // The value from GetRectPosition plus one INTERVAL becomes the first row's top.
            HeightOfHead = userView.GetRectPosition() + CommonConst.INTERVAL;
        }

        // 項目を一行追加する（押すと設定画面へ）
        private void addItemForMy(string title, string screenMode, int count)
        {
            MyButton button = new MyButton(Controller, ScrollView);
            button.objData = screenMode;
            button.SetBackgroundColor(Color.Rgb(238, 238, 238));
            button.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, 0);
            // Each row steps down by LineHeight - 1, so it overlaps the row above by one unit;
            // with INTERVAL 20, LineHeight is 50 and the third row starts at HeightOfHead + 98.
            button.SetFrame(0, HeightOfHead + count * (LineHeight - 1), View.LayoutParameters.Width, LineHeight);
            button.SetTitle(title);
            button.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            button.SetPadding((int)CommonConst.INTERVAL, 0, 0, 0);
            button.Click += listItem_Click;

            MyImageView imageJump = new MyImageView(Controller);
            // The forward arrow sits in the last LineHeight of the row, inset by half an INTERVAL.
            imageJump.SetFrame(button.LayoutParameters.Width - LineHeight, CommonConst.INTERVAL / 2, LineHeight - CommonConst.INTERVAL, LineHeight - CommonConst.INTERVAL);
            imageJump.SetImageFromFile(Resource.Drawable.ic_forward);
            button.AddSubview(imageJump);

            // お知らせの件数
            if (CommonConst.START_FOR_NOTIFICATION.Equals(screenMode))
            {
                lblNotifi = new MyLabel(Controller);
                // The badge is one INTERVAL square, placed one LineHeight left of the arrow and
                // centered vertically.
                lblNotifi.SetFrame(button.LayoutParameters.Width - 2 * LineHeight, (LineHeight - CommonConst.INTERVAL) / 2, CommonConst.INTERVAL, CommonConst.INTERVAL);
                lblNotifi.SetBackgroundColor(Color.Red);
                lblNotifi.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 8 / 20);
                lblNotifi.SetTextColor(Color.White);
                lblNotifi.SetTextAlignment(GravityFlags.Center);
                lblNotifi.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
                // Hidden until UpdateForNotification reports a positive count.
                lblNotifi.SetHidden(true);
                button.AddSubview(lblNotifi);
            }

            ScrollView.AddSubview(button);
        }

        /// <summary>
        /// お知らせの件数を表示する
        /// </summary>
        public void UpdateForNotification(int count)
        {
            if (lblNotifi != null)
            {
                lblNotifi.Text = count.ToString();
                // A zero or negative count hides the badge, though its text is still updated.
                lblNotifi.SetHidden(count <= 0);
            }
        }

        private void listItem_Click(object sender, EventArgs e)
        {
            MyButton button = (MyButton)sender;
            // objData holds the screen mode string set in addItemForMy.
            Controller.ScreenMode = (string)button.objData;
            Controller.PerformSegue("to_set", Controller);
        }
    }
}
