/*
 * Shows the help screen: a banner, then a list of questions fetched on a worker thread and added
 * as rows on the UI thread. Tapping a row stores its entity in the controller's ObjectData, sets
 * the help detail mode and navigates through "to_set_info".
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

namespace LorlaLix
{
    public class ShowSetDetailForHelp : BaseShowSetDetail
    {
        /// <summary>
        /// Each question row is two INTERVALs tall.
        /// </summary>
        private static float heightPic = CommonConst.INTERVAL * 2;
        private MyImageView HelpPic = null;

        public ShowSetDetailForHelp(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_HELP"))
        {
            uiConfig();
        }

        /** UI设置 **/
        public void uiConfig()
        {
            //上部图片
            HelpPic = new MyImageView(Controller);
            HelpPic.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, Common.ScreenWidth / 3);
            HelpPic.SetImageFromFile(Resource.Drawable.act_help_pic);
            // FitXy stretches the banner image to fill its frame exactly.
            HelpPic.SetBackgroundImageMode(ImageView.ScaleType.FitXy);
            HelpPic.SetBackgroundColor(Android.Graphics.Color.Rgb(221, 255, 204));
            ScrollView.AddSubview(HelpPic);

            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            Task.Run(() =>
            {
                // Runs off the UI thread; the rows are added in the RunOnUiThread callback that
                // follows.
                List<HelpEntity> helpList = WebSetService.getHelpListInfo(Controller);
                Controller.RunOnUiThread(() =>
                {
                    //通知关闭
                    indicatorView.StopAnimating();

                    if (helpList != null && helpList.Count > 0)
                    {
                        int count = 0;
                        //至少有1条记录
                        foreach (HelpEntity entity in helpList)
                        {
                            //添加问题解答
                            addItemForHelp(entity, count);
                            count++;
                        }
                    }
                }
                );
            });
        }



        /** 增加一条问题 **/
        private void addItemForHelp(HelpEntity entity, int count)
        {
            // The button is constructed with View but is added to ScrollView at the end of this
            // method.
            MyButton helpItemBtn = new MyButton(Controller, View);
            helpItemBtn.objData = entity;
            // The banner starts at INTERVAL, so starting the rows at banner height + 2*INTERVAL
            // leaves one INTERVAL of gap below it. Rows overlap by 1 px so their borders merge.
            helpItemBtn.SetFrame(0, (count * (heightPic - 1)) + HelpPic.GetRectHeight() + 2 * CommonConst.INTERVAL, View.LayoutParameters.Width, heightPic);
            helpItemBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, 0);
            helpItemBtn.Click += listItem_Click;

            //标题
            MyLabel helpTitle = new MyLabel(Controller, entity.title);
            helpTitle.SetFrame(CommonConst.INTERVAL, 0, helpItemBtn.LayoutParameters.Width - (CommonConst.INTERVAL * 3), helpItemBtn.LayoutParameters.Height);
            helpTitle.SetTextColor(Android.Graphics.Color.DarkGray);
            helpItemBtn.AddSubview(helpTitle);

            MyImageView helpPic = new MyImageView(Controller);
            // The arrow icon is a square of side height - INTERVAL, set half an INTERVAL in from
            // the top and right, so it is vertically centred.
            helpPic.SetFrame(helpItemBtn.LayoutParameters.Width - helpItemBtn.LayoutParameters.Height, CommonConst.INTERVAL / 2, helpItemBtn.LayoutParameters.Height - CommonConst.INTERVAL, helpItemBtn.LayoutParameters.Height - CommonConst.INTERVAL);
            helpPic.SetImageFromFile(Resource.Drawable.ic_right_up);
            helpItemBtn.AddSubview(helpPic);
            ScrollView.AddSubview(helpItemBtn);

        }

        /** 操作问题 **/
        private void listItem_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;

            //画面参数
            Controller.ObjectData = btn.objData;
            //打开详细一页
            Controller.ScreenMode = CommonConst.START_FOR_SET_HELP;
            Controller.PerformSegue("to_set_info", Controller);

        }
    }
}
