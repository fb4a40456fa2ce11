/*
 * Shows the feedback screen: a banner, a red button for writing new feedback, and a list of
 * entries loaded off the UI thread with one tappable row per entry. The write button works only
 * for a logged-in user and switches ScreenMode to the write mode. A row stores its entity in the
 * controller's ObjectData and switches to the read mode. Both actions navigate through
 * "to_set_info", where the controller's PrepareForSegue puts the mode and data into the intent.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.App;
using Android.OS;
using CommonTool;
using System.Threading.Tasks;
using FileSystem;

namespace LorlaLix
{
    public class ShowSetDetailForFeedback : BaseShowSetDetail
    {
        /// <summary>
        /// Each row is four INTERVALs tall; the title, content and footer line below are laid out
        /// to fit inside that height.
        /// </summary>
        private static float heightPic = CommonConst.INTERVAL * 4;
        private MyImageView FeedBackPic = null;

        public ShowSetDetailForFeedback(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_FEEDBACK"))
        {
            uiConfig();
        }

        /** UI设置 **/
        public void uiConfig()
        {
            //上部图片
            FeedBackPic = new MyImageView(Controller);
            // The banner starts one INTERVAL from the top and is a third of the screen width tall.
            FeedBackPic.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, Common.ScreenWidth / 3);
            FeedBackPic.SetImageFromFile(Resource.Drawable.act_feedback_pic);
            FeedBackPic.SetBackgroundColor(Android.Graphics.Color.Rgb(204, 255, 204));
            ScrollView.AddSubview(FeedBackPic);


            //反馈区域
            MyButton feedbackBtn = new MyButton(Controller, ScrollView);
            feedbackBtn.SetBackgroundColor(Android.Graphics.Color.Red);
            feedbackBtn.SetBorderInfo(CommonConst.INTERVAL / 10, Android.Graphics.Color.Red, CommonConst.INTERVAL / 4);
            feedbackBtn.SetTextSize(Android.Util.ComplexUnitType.Px, 18);
            // The button is right-aligned: x = width - 5*INTERVAL with a width of 4*INTERVAL
            // leaves one INTERVAL of margin. Its top matches the banner's top, and it is added
            // later, so it is drawn over the banner's right side.
            feedbackBtn.SetFrame(View.LayoutParameters.Width - 5 * CommonConst.INTERVAL, CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, (int)(CommonConst.INTERVAL * 1.5));
            feedbackBtn.Click += feedbackBtn_Click;

            MyLabel feedbackLabel = new MyLabel(Controller);
            // The label fills the button from its own origin, so the text is centred on the
            // button.
            feedbackLabel.SetFrame(0, 0, 4 * CommonConst.INTERVAL, (int)(CommonConst.INTERVAL * 1.5));
            feedbackLabel.SetText(LANG.getString("LANG_BTN_FEEDBACK"));
            feedbackLabel.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            feedbackLabel.SetTextColor(Android.Graphics.Color.White);
            feedbackLabel.SetTextAlignment(GravityFlags.Center);
            feedbackBtn.AddSubview(feedbackLabel);
            ScrollView.AddSubview(feedbackBtn);

            //反馈列表读取
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            // The network call runs on a worker thread; every view change goes back through
            // RunOnUiThread because Android views may only be touched on the UI thread.
            Task.Run(() =>
            {
                List<FeedbackEntity> feedbackList = WebSetService.getFeedbackListInfo(Controller, 0, 50);
                Controller.RunOnUiThread(() =>
                {
                    //通知关闭
                    indicatorView.StopAnimating();

                    // A null or empty list adds no rows, leaving only the banner and the button.
                    if (feedbackList != null && feedbackList.Count > 0)
                    {
                        int count = 0;
                        //至少有1条记录
                        foreach (FeedbackEntity entity in feedbackList)
                        {
                            //添加反馈
                            addItemForFeedback(entity, count);
                            // The running index sets each row's vertical position in
                            // addItemForFeedback.
                            count++;
                        }
                    }
                }
                );
            });
        }

        /** 按下反馈按钮 **/
        private void feedbackBtn_Click(object sender, EventArgs e)
        {
            // A user who is not logged in gets a warning and the screen stays as it is.
            if (!Common.IsLogin)
            {
                MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MSG_NOT_LOGIN"), "OK");
                return;
            }

            //打开反馈详细页面
            Controller.ScreenMode = CommonConst.START_FOR_WRITE_FEEDBACK;
            Controller.PerformSegue("to_set_info", Controller);
        }

        /** 增加一条反馈 **/
        private void addItemForFeedback(FeedbackEntity entity, int count)
        {
            MyButton feedbackItemBtn = new MyButton(Controller, ScrollView);
            // The entity is kept on the button so listItem_Click can hand it on.
            feedbackItemBtn.objData = entity;

            // Each row steps down by heightPic - 1, so neighbouring rows share a 1 px border line.
            // For example, with INTERVAL 40 rows are 160 tall and row 2 starts 318 + INTERVAL
            // below the banner's GetRectPosition value.
            feedbackItemBtn.SetFrame(0, (count * (heightPic - 1)) + FeedBackPic.GetRectPosition() + CommonConst.INTERVAL, View.LayoutParameters.Width, heightPic);
            feedbackItemBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(254, 254, 254));
            feedbackItemBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, 0);
            feedbackItemBtn.Click += listItem_Click;

            //标题
            MyLabel feedbackTitle = new MyLabel(Controller, entity.title);
            // The title sits a quarter INTERVAL from the row top, the content at 1.5 INTERVAL, and
            // the footer line at 2.75 INTERVAL.
            feedbackTitle.SetFrame(CommonConst.INTERVAL, (CommonConst.INTERVAL / 4), feedbackItemBtn.LayoutParameters.Width - CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 1.5));
            feedbackTitle.SetTextFontSize(CommonConst.INTERVAL * 16 / 20);
            feedbackTitle.SetTextColor(Android.Graphics.Color.DarkGray);
            feedbackItemBtn.AddSubview(feedbackTitle);

            //内部表示
            MyLabel feedbackContent = new MyLabel(Controller, entity.content);
            feedbackContent.SetNeedsResize(true);
            feedbackContent.SetFrame(CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 1.5), feedbackItemBtn.LayoutParameters.Width - CommonConst.INTERVAL * 2, CommonConst.INTERVAL);
            feedbackContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            feedbackContent.SetTextColor(Android.Graphics.Color.DarkGray);
            feedbackItemBtn.AddSubview(feedbackContent);

            //回复
            MyLabel feedbackAnsCount = new MyLabel(Controller, feedbackItemBtn);
            feedbackAnsCount.SetFrame(CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 2.75), CommonConst.INTERVAL * 2, (float)(CommonConst.INTERVAL * 0.75));
            // The answer count is shown as text next to its icon.
            feedbackAnsCount.AddLeftImageForLabel(Resource.Drawable.ic_ans_count, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), entity.ansCount.ToString());
            feedbackAnsCount.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            feedbackAnsCount.SetTextColor(Android.Graphics.Color.DarkGray);
            feedbackItemBtn.AddSubview(feedbackAnsCount);

            //时间
            MyLabel feedbackTime = new MyLabel(Controller, feedbackItemBtn);
            // The time label starts at a quarter of the row width and spans half of it.
            feedbackTime.SetFrame((feedbackItemBtn.LayoutParameters.Width) / 4, (float)(CommonConst.INTERVAL * 2.75), (feedbackItemBtn.LayoutParameters.Width) / 2, (float)(CommonConst.INTERVAL * 0.75));
            feedbackTime.AddLeftImageForLabel(Resource.Drawable.ic_myset_update, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), entity.updateDt);
            feedbackTime.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            feedbackTime.SetTextColor(Android.Graphics.Color.DarkGray);
            feedbackItemBtn.AddSubview(feedbackTime);

            //区分
            MyLabel feedbackGroup = new MyLabel(Controller, feedbackItemBtn);
            // The group label ends 0.75 INTERVAL short of the row's right edge, because it starts
            // 3.75 INTERVAL from the edge and is 3 INTERVAL wide.
            feedbackGroup.SetFrame(feedbackItemBtn.LayoutParameters.Width - (float)(CommonConst.INTERVAL * 3.75), (float)(CommonConst.INTERVAL * 2.75), CommonConst.INTERVAL * 3, (float)(CommonConst.INTERVAL * 0.75));
            feedbackGroup.AddLeftImageForLabel(Resource.Drawable.ic_feedback_group, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), entity.groupKbnMei);
            feedbackGroup.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            feedbackGroup.SetTextColor(Android.Graphics.Color.DarkGray);
            feedbackItemBtn.AddSubview(feedbackGroup);
            ScrollView.AddSubview(feedbackItemBtn);

        }

        /** 操作反馈 **/
        private void listItem_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;

            // The tapped entry's entity becomes ObjectData, which PrepareForSegue puts into the
            // intent.
            Controller.ObjectData = btn.objData;

            Controller.ScreenMode = CommonConst.START_FOR_READ_FEEDBACK;
            Controller.PerformSegue("to_set_info", Controller);

        }
    }
}
