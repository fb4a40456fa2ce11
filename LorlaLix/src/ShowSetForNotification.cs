/*
 * Shows the notification list either natively or as a web page, chosen from Common.PageIsWebInfo.
 * The native mode puts a banner on top. When Common.ListNotification has entries, it adds one
 * bordered row per entry into the base ScrollView, which is then sized to fill the space under the
 * banner. Each row keeps its NotificationEntity. Tapping a row hands the entity to the controller
 * and starts the detail segue with START_FOR_NOTIFICATION. The entity is then marked read, both in
 * the shared list and in the notification JSON file.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;

namespace LorlaLix
{
    /// <summary>
    /// It arries at initiative , manual operation. This corresponds to the arrival of the Activity class.
    /// </summary>
    public class ShowSetForNotification : BaseShowSet
    {
        /// <summary>
        /// Banner image, assigned only in native mode; its height fixes where the ScrollView
        /// starts.
        /// </summary>
        private MyImageView NotificationPic;

        /// <summary>
        /// button high.
        /// </summary>
        private float heightPic;

        public ShowSetForNotification(RelativeLayout view, BaseController controller, string title)
            : base(view, controller, title)
        {
            // Row height of four INTERVALs. It is assigned before uiConfig runs, because
            // addItemForNotification reads it.
            this.heightPic = CommonConst.INTERVAL * 4;
            // Any ispage value other than exactly "0", including null, selects the web page.
            if (!"0".Equals(Common.PageIsWebInfo.showSetForNotification.ispage))
            {
                this.uiConfigForWeb(Common.PageIsWebInfo.showSetForNotification.url);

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
            this.NotificationPic = new MyImageView(Controller);
            this.NotificationPic.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, Common.ScreenWidth / 3);
            this.NotificationPic.SetImageFromFile(Resource.Drawable.tongzhi);
            this.NotificationPic.SetBackgroundImageMode(ImageView.ScaleType.FitXy);
            this.View.AddSubview(this.NotificationPic);
            // With a null or empty list, only the banner is shown and the ScrollView is never
            // added.
            if (Common.ListNotification != null && Common.ListNotification.Count > 0)
            {
                int count = 0;
                foreach (NotificationEntity entity in Common.ListNotification)
                {
                    // Entities are laid out in list order, and count gives each one its slot.
                    addItemForNotification(entity, count);
                    count = count + 1;
                }

                // The ScrollView starts at the banner's height and takes the remaining screen
                // height minus the status bar. For example, a 1920 screen, a 360 banner and a 60
                // status bar give 1500.
                this.ScrollView.SetFrame(0, this.NotificationPic.LayoutParameters.Height, Common.ScreenWidth, Common.ScreenHeight - this.NotificationPic.LayoutParameters.Height - Common.StatusBarHeight);
                this.View.AddSubview(this.ScrollView);
            }
        }

        /// <summary>
        /// Add item in page.
        /// </summary>
        /// <param name="entity">Entity.</param>
        /// <param name="count">Count.</param>
        private void addItemForNotification(NotificationEntity entity, int count)
        {
            MyButton button = new MyButton(Controller, ScrollView);
            button.objData = entity;
            // Rows advance by heightPic - 1, so adjacent rows overlap by one unit. With INTERVAL
            // 40, heightPic is 160 and rows start at 40, 199 and 358; the int casts truncate
            // fractions.
            button.SetFrame(0, (int)(count * (heightPic - 1) + CommonConst.INTERVAL), View.LayoutParameters.Width, (int)heightPic);
            button.SetBackgroundColor(Color.Rgb(254, 254, 254));
            button.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, 0);
            button.Click += listItem_Click;

            MyLabel title = new MyLabel(Controller, entity.title);
            title.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL / 4, button.LayoutParameters.Width - CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 1.5));
            // Read and unread entries share one font size of 17/20 INTERVAL (34 when INTERVAL is
            // 40). Only unread entries are bold.
            if (entity.isRead)
            {
                title.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
            }
            else
            {
                title.SetTextFontSizeBold(CommonConst.INTERVAL * 17 / 20);
            }

            button.AddSubview(title);

            MyLabel labelContent = new MyLabel(Controller, entity.content);
            // The content line sits below the 1.5-INTERVAL title band and is one INTERVAL high, in
            // a smaller grey font.
            labelContent.SetFrame(CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 1.5), button.LayoutParameters.Width - CommonConst.INTERVAL * 2, CommonConst.INTERVAL);
            labelContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            labelContent.SetTextColor(Color.DarkGray);
            button.AddSubview(labelContent);

            // This label takes the button in its constructor rather than text. Its text, updateDt,
            // is supplied through AddLeftImageForLabel together with a left image.
            MyLabel labelDate = new MyLabel(Controller, button);
            labelDate.SetFrame(CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 2.75), button.LayoutParameters.Width / 2, (float)(CommonConst.INTERVAL * 0.75));
            labelDate.AddLeftImageForLabel(Resource.Drawable.time, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), entity.updateDt);
            labelDate.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            labelDate.SetTextColor(Color.DarkGray);
            button.AddSubview(labelDate);

            this.ScrollView.AddSubview(button);
        }

        /// <summary>
        /// item's click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void listItem_Click(object sender, EventArgs e)
        {
            MyButton button = (MyButton)sender;
            // objData holds the entity stored by addItemForNotification; the cast yields null if
            // objData is null.
            NotificationEntity entity = (NotificationEntity)button.objData;

            // ObjectData and ScreenMode are both set before PerformSegue, so both hold the tapped
            // entry's values when the segue runs.
            this.Controller.ObjectData = entity;
            this.Controller.ScreenMode = CommonConst.START_FOR_NOTIFICATION; //Notification Detail
            this.Controller.PerformSegue("to_set_detail", this.Controller);

            // update isRead in file
            if (entity != null)
            {
                entity.isRead = true;
                // Every list element whose requestId equals the tapped entity's is replaced by
                // that entity at the same index, so the list keeps its count and order. List
                // elements must have a non-null requestId, or Equals throws.
                for (int i = 0; i < Common.ListNotification.Count; i++)
                {
                    if (Common.ListNotification[i].requestId.Equals(entity.requestId))
                    {
                        Common.ListNotification.RemoveAt(i);
                        Common.ListNotification.Insert(i, entity);
                    }
                }

                // After the in-memory list is updated, the read entity is written to the file at
                // JSON_PATH_NOTIFICATION.
                FileSystemForNotification.UpdateFromNotification(CommonFileNameConst.JSON_PATH_NOTIFICATION, entity);
            }
        }
    }
}
