/*
 * Builds the settings page, either as a web page or natively, chosen from Common.PageIsWebInfo.
 * The native page has a banner, two navigation rows and a logout button in the third slot. The
 * rows set Controller.ScreenMode and segue to the detail screen. Logout asks for confirmation only
 * when Common.IsLogin is true. Choosing the first dialog item puts a newly constructed
 * UserInfoEntity in Common.UserInfoApp and writes it to the user JSON file. It then sets
 * BackToInfo to "logout" and segues to the start screen.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;

namespace LorlaLix
{
    /// <summary>
    /// It arries at initiative , manual operation.
    /// This corresponds to the arrival of the Activity class.
    /// </summary>
    public class ShowSetForSetting : BaseShowSet
    {
        /// <summary>
        /// Banner image; the row and logout-button positions are computed from its
        /// GetRectPosition().
        /// </summary>
        private MyImageView SettingPic;

        public ShowSetForSetting(RelativeLayout view, BaseController controller, string title)
            : base(view, controller, title)
        {
            // Any ispage value other than exactly "0", including null, selects the web page.
            if (!"0".Equals(Common.PageIsWebInfo.showSetForSetting.ispage))
            {
                this.uiConfigForWeb(Common.PageIsWebInfo.showSetForSetting.url);

                // get js method
                this.Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);

                // set web view method
                this.Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);
            }
            else
            {
                this.uiConfig();
            }
        }

        /// <summary>
        /// Add Control
        /// </summary>
        public void uiConfig()
        {
            this.SettingPic = new MyImageView(Controller);
            this.SettingPic.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, Common.ScreenWidth / 3);
            this.SettingPic.SetImageFromFile(Resource.Drawable.shezhi);
            this.SettingPic.SetBackgroundImageMode(ImageView.ScaleType.FitXy);
            this.SettingPic.SetBackgroundColor(Color.Rgb(238, 255, 255));
            this.View.AddSubview(this.SettingPic);

            // count is the zero-based slot index. It is passed to addItemForSetting and then
            // reused for the logout button's position.
            int count = 0;
            // The third argument is the screen mode stored on the row and copied to
            // Controller.ScreenMode on tap.
            addItemForSetting(Resource.Drawable.zhengceiconhover, LANG.getString("LANG_TITLE_PRIVACY"), "7", count);
            count = count + 1;
            addItemForSetting(Resource.Drawable.quanhover2, LANG.getString("LANG_TITLE_LANGUAGE"), "9", count);
            count = count + 1;
            // The logout button uses the row formula with count 2, so it takes the third slot;
            // with INTERVAL 40 and GetRectPosition 400, its top is 680.
            float y = CommonConst.INTERVAL * 2;
            // Unlike the rows, this button gets no parent view argument and no objData, and shows
            // its text through SetTitle instead of a child label.
            MyButton logoutbutton = new MyButton(Controller);
            logoutbutton.SetTitle(LANG.getString("LANG_BTN_LOGOUT"));
            logoutbutton.SetTitleColor(Color.Black);
            logoutbutton.SetBackgroundColor(Color.Rgb(238, 238, 238));
            logoutbutton.SetTitleFont(CommonConst.INTERVAL * 17 / 20, false);
            logoutbutton.SetFrame(0, count * (y + CommonConst.INTERVAL) + this.SettingPic.GetRectPosition() + CommonConst.INTERVAL, View.LayoutParameters.Width, y);
            logoutbutton.Click += logoutItem_Click;
            this.View.AddSubview(logoutbutton);
        }

        /// <summary>
        /// item's click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void logoutItem_Click(object sender, EventArgs e)
        {
            // Users who are not logged in only see an information message; no dialog appears and
            // no data changes.
            if (Common.IsLogin)
            {
                string[] opItems = new string[] { LANG.getString("LANG_BTN_LOGOUT"), LANG.getString("LANG_BTN_CANCEL") };
                AlertDialog.Builder builder = new AlertDialog.Builder(this.Controller);
                builder.SetTitle(LANG.getString("LANG_INF_LOGOUT"));
                // a.Which is the zero-based index into opItems: 0 is logout and 1 is cancel.
                builder.SetItems(opItems, (ss, a) => DialogItemSelected(a.Which));
                builder.Create().Show();
            }
            else
            {
                MessageBox.Show(this.Controller, LANG.getString("LANG_MSG_INFORMATION"), LANG.getString("LANG_INF_LOGOUT_ALREADY"), "OK");
            }
        }

        /// <summary>
        /// ActionSheet's click event.
        /// </summary>
        /// <param name="item">Item.</param>
        private void DialogItemSelected(int item)
        {
            // Any index other than 0, including cancel, leaves everything unchanged.
            if (item == 0)
            {
                this.OnActionSheetClicked();
            }
        }

        /// <summary>
        /// Being public, this can also be called directly, without going through the confirmation
        /// dialog.
        /// </summary>
        public void OnActionSheetClicked()
        {
            // delete data then jump to login.
            Common.UserInfoApp = new UserInfoEntity();
            // The in-memory user info is replaced first and that same object is written, so memory
            // and file hold the same entity before navigation.
            FileSystemForUserInfo.WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);

            // BackToInfo is set before PerformSegue, so it holds "logout" when the segue to
            // "to_start" runs.
            this.Controller.BackToInfo = "logout";
            this.Controller.PerformSegue("to_start", this.Controller);
        }

        /// <summary>
        /// Add Item in page.
        /// </summary>
        /// <param name="titlePic">Title pic.</param>
        /// <param name="title">Title text.</param>
        /// <param name="link">Link path.</param>
        /// <param name="count">Count.</param>
        private void addItemForSetting(int titlePic, string title, string link, int count)
        {
            // Row height is two INTERVALs, and slots are spaced one row height plus one INTERVAL
            // apart.
            float y = CommonConst.INTERVAL * 2;

            MyButton button = new MyButton(Controller, View);
            button.objData = link;
            button.SetTitleColor(Color.Black);
            button.SetBackgroundColor(Color.Rgb(238, 238, 238));
            // Top = count*(3*INTERVAL) + banner GetRectPosition() + INTERVAL. With INTERVAL 40 and
            // GetRectPosition 400, rows sit at 440 and 560.
            button.SetFrame(0, count * (y + CommonConst.INTERVAL) + this.SettingPic.GetRectPosition() + CommonConst.INTERVAL, View.LayoutParameters.Width, y);
            button.Click += listItem_Click;

            MyLabel item_title = new MyLabel(Controller);
            // The title starts three INTERVALs in, which clears the icon spanning from one to two
            // INTERVALs.
            item_title.SetFrame(CommonConst.INTERVAL * 3, 0, button.LayoutParameters.Width - CommonConst.INTERVAL * 3, button.LayoutParameters.Height);
            item_title.SetTextAlignment(GravityFlags.Left | GravityFlags.CenterVertical);
            item_title.Text = title;
            button.AddSubview(item_title);

            MyImageView imageData = new MyImageView(Controller);
            // The icon is a square whose side is the row height minus INTERVAL, inset half an
            // INTERVAL from the top, which centres it vertically.
            imageData.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL / 2, button.LayoutParameters.Height - CommonConst.INTERVAL, button.LayoutParameters.Height - CommonConst.INTERVAL);
            imageData.SetImageFromFile(titlePic);
            button.AddSubview(imageData);

            MyImageView imageJump = new MyImageView(Controller);
            // The forward arrow uses the same square size, with its left edge one row height in
            // from the right edge.
            imageJump.SetFrame(button.LayoutParameters.Width - button.LayoutParameters.Height, CommonConst.INTERVAL / 2, button.LayoutParameters.Height - CommonConst.INTERVAL, button.LayoutParameters.Height - CommonConst.INTERVAL);
            imageJump.SetImageFromFile(Resource.Drawable.ic_forward);
            button.AddSubview(imageJump);

            this.View.AddSubview(button);
        }

        /// <summary>
        /// item's click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void listItem_Click(object sender, EventArgs e)
        {
            // The casts assume the sender is a button built by addItemForSetting with a string in
            // objData. The logout button uses a different handler.
            MyButton button = (MyButton)sender;
            // ScreenMode is assigned before PerformSegue, so it already holds the row's value when
            // the segue runs.
            this.Controller.ScreenMode = (string)button.objData;
            this.Controller.PerformSegue("to_set_detail", this.Controller);
        }
    }
}
