/*
 * Shows two privacy switches, one for whether feedback is open and one for whether notifications
 * are allowed. Each switch starts from its Common flag. On each toggle the handler updates that
 * flag and writes it to the user JSON file at once, so no submit step is needed.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.App;
using Android.OS;
using CommonTool;
using FileSystem;

namespace LorlaLix
{
    public class ShowSetDetailForPrivacy : BaseShowSetDetail
    {
        public ShowSetDetailForPrivacy(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_PRIVACY"))
        {


            uiConfig();
        }

        /** UI设置 **/
        public void uiConfig()
        {
            int count = 0;
            //反馈选择
            addItemForPrivacy(LANG.getString("LANG_FEEDBACK_ISOPEN"), "feedback", count++, Common.IsFeedbackOpen);
            //指示选择
            addItemForPrivacy(LANG.getString("LANG_NOTIFICATION_ISALLOW"), "notification", count++, Common.IsAllowNotification);
        }

        /** 增加一条设置 **/
        private void addItemForPrivacy(string title, string position, int count, bool isOn)
        {
            float heightPic = CommonConst.INTERVAL * 2;
            MyView privacyView = new MyView(Controller);
            privacyView.objData = position;
            privacyView.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));
            // Rows are separated by a 1 dp gap converted to pixels for the screen density. For
            // example, with INTERVAL 40 and a 1 dp value of 3 px, the second row starts at 83 + 40
            // = 123.
            privacyView.SetFrame(0, (count * (heightPic + CommonFunction.ConvertDp2Px(Controller, 1))) + CommonConst.INTERVAL, View.LayoutParameters.Width, heightPic);

            //设置标题
            MyLabel privacyTitle = new MyLabel(Controller);
            privacyTitle.SetFrame(CommonConst.INTERVAL, 0, privacyView.LayoutParameters.Width - CommonConst.INTERVAL, privacyView.LayoutParameters.Height);
            privacyTitle.SetTextAlignment(GravityFlags.Left | GravityFlags.CenterVertical);
            privacyTitle.Text = title;
            privacyView.AddSubview(privacyTitle);

            //开关
            MySwitch privacySwitch = new MySwitch(Controller);
            // The switch sits 3 INTERVALs from the right edge, 2.5 INTERVALs wide, inset a quarter
            // INTERVAL from the top, and INTERVAL shorter than the row.
            privacySwitch.SetFrame(privacyView.LayoutParameters.Width - (CommonConst.INTERVAL * 3),
                CommonConst.INTERVAL / 4,
                (float)(CommonConst.INTERVAL * 2.5),
                privacyView.LayoutParameters.Height - CommonConst.INTERVAL);
            // The initial value is set before the handler is attached, so showing the current
            // state does not trigger a file write.
            privacySwitch.Checked = isOn;
            privacySwitch.CheckedChange += delegate
            {
                // The captured position string picks which global flag and which JSON entry this
                // toggle updates.
                if ("feedback".Equals(position))
                {
                    Common.IsFeedbackOpen = privacySwitch.Checked;
                    FileSystem.FileSystemForUserInfo.WriteJsonForFeedbackOpen(CommonFileNameConst.JSON_PATH_USER, Common.IsFeedbackOpen);
                }
                else if ("notification".Equals(position))
                {
                    Common.IsAllowNotification = privacySwitch.Checked;
                    FileSystem.FileSystemForUserInfo.WriteJsonForAllowNotification(CommonFileNameConst.JSON_PATH_USER, Common.IsAllowNotification);
                }
            };

            privacyView.AddSubview(privacySwitch);

            View.AddSubview(privacyView);
        }
    }
}
