/*
 * Builds a settings sub-page that is either a hosted web page or a native layout, chosen once in
 * the constructor from a flag in Common.PageIsWebInfo. The native layout puts a banner image near
 * the top and stacks two tappable rows below it, each row carrying a screen-mode string. Tapping a
 * row copies that string into Controller.ScreenMode and then performs the "to_set_detail" segue.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// arries from web or others at initiative , manual operation.
    /// This corresponds to the arrival of the Activity class.
    /// </summary>
    public class ShowSetForInformation : BaseShowSet
    {
        /// <summary>
        /// Banner image, assigned only by uiConfig. addItemForInformation reads its position, so
        /// the banner must exist before any row is added.
        /// </summary>
        private MyImageView InformationPic;

        public ShowSetForInformation(RelativeLayout view, BaseController controller, string title)
            : base(view, controller, title)
        {
            // Any ispage value other than exactly "0", including null, selects the web page. Only
            // "0" builds the native layout.
            if (!"0".Equals(Common.PageIsWebInfo.showSetForInformation.ispage))
            {
                this.uiConfigForWeb(Common.PageIsWebInfo.showSetForInformation.url);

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
            this.InformationPic = new MyImageView(Controller);
            // The banner spans the full screen width at a 3:1 ratio and sits one INTERVAL down;
            // for example, a 1080-wide screen gives a 360-high banner.
            this.InformationPic.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, Common.ScreenWidth / 3);
            this.InformationPic.SetImageFromFile(Resource.Drawable.biaozhi);
            this.InformationPic.SetBackgroundImageMode(ImageView.ScaleType.FitXy);
            this.InformationPic.SetBackgroundColor(Color.Rgb(153, 255, 204));
            this.View.AddSubview(this.InformationPic);

            // count is the zero-based slot index handed to each addItemForInformation call, and it
            // fixes the row's vertical position.
            int count = 0;
            // The third argument is the screen mode stored on the row and copied to
            // Controller.ScreenMode when the row is tapped.
            addItemForInformation(Resource.Drawable.help_sel, LANG.getString("LANG_TITLE_HELP"), "5", count);
            count = count + 1;
            addItemForInformation(Resource.Drawable.report_sel, LANG.getString("LANG_TITLE_FEEDBACK"), "6", count);
            count = count + 1;
        }

        /// <summary>
        /// Add Item in page.
        /// </summary>
        /// <param name="titlePic">Title pic.</param>
        /// <param name="title">Title text.</param>
        /// <param name="link">Link path.</param>
        /// <param name="count">Count.</param>
        private void addItemForInformation(int titlePic, string title, string link, int count)
        {
            // Row height is two INTERVALs, and slots are spaced one row height plus one INTERVAL
            // apart.
            float y = CommonConst.INTERVAL * 2;

            MyButton button = new MyButton(Controller, View);
            button.objData = link;
            button.SetTitleColor(Color.Black);
            button.SetBackgroundColor(Color.Rgb(238, 238, 238));
            // Top = count*(3*INTERVAL) + banner GetRectPosition() + INTERVAL. With INTERVAL 40 and
            // GetRectPosition 400, row 0 sits at 440 and row 1 at 560.
            button.SetFrame(0, count * (y + CommonConst.INTERVAL) + this.InformationPic.GetRectPosition() + CommonConst.INTERVAL, View.LayoutParameters.Width, y);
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
            // INTERVAL from the top, so it is vertically centred; in a 2*INTERVAL row it is one
            // INTERVAL square.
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
            // The casts assume the sender is a button built by addItemForInformation and that its
            // objData holds a string.
            MyButton button = (MyButton)sender;
            // ScreenMode is assigned before PerformSegue, so it already holds the row's value when
            // the segue runs.
            this.Controller.ScreenMode = (string)button.objData;
            this.Controller.PerformSegue("to_set_detail", this.Controller);
        }
    }
}
