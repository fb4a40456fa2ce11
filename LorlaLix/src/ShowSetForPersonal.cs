/*
 * Builds the personal-info settings page, either as a web page or as native rows. When
 * PageIsWebInfo.showSetForPersonal.ispage is anything but "0", the configured URL is shown in a
 * web view, the current user is passed in Controller.ObjectData and the JS get/set callbacks are
 * registered. Otherwise three stacked rows are drawn for avatar, nickname and ID. The avatar and
 * nickname rows are buttons that carry Common.UserInfoApp in objData. Tapping one copies that user
 * into Controller.ObjectData, sets a ScreenMode and segues to "to_set_detail".
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using FileSystem;
using CommonTool;

using static CommonTool.CommonConst;

namespace LorlaLix
{
    /// <summary>
    /// 个人信息设置页面
    /// </summary>
	public class ShowSetForPersonal : BaseShowSet
    {
        public ShowSetForPersonal(RelativeLayout view, BaseController controller, string title) : base(view, controller, title)
        {
            // 判断是不是通过WEB服务展示 此处是否有HTML文件
            if (!"0".Equals(Common.PageIsWebInfo.showSetForPersonal.ispage))
            {
                // 显示WebView
                uiConfigForWeb(Common.PageIsWebInfo.showSetForPersonal.url);

                //通过此方法得到页面的参数
                Controller.ObjectData = Common.UserInfoApp;

                //设置注册回调方法
                Controller.setMethodByJs = SetMethodByJs;
                Controller.getMethodByJs = GetMethodByJs;

            }
            else
            {
                // Every row is placed with absolute coordinates, so the order of calls here does
                // not affect the layout.
                uiConfig();           // 显示界面

                // 此处从webservice中读取数据
                initForWebService();       // 从webservice中取数据
            }
        }

        private void uiConfig()
        {
            showImageFaceItem();             // 显示头像行
            showNickNameItem();              // 显示昵称
            showDushubaoId();                // 显示读书宝ID
        }

        // 从webservice中取数据
        public void initForWebService()
        {
    
        }

        // 显示头像
        private void showImageFaceItem()
        {
            // The avatar row is 5 × INTERVAL high and starts at y = INTERVAL, so it ends at 6 ×
            // INTERVAL. The nickname row's position is built on that value.
            float height = 5 * INTERVAL;
            MyButton topView = new MyButton(Controller, View);
            // Captures the user object as it is when the row is built. The click handler reads
            // this value rather than Common.UserInfoApp.
            topView.objData = Common.UserInfoApp;
            topView.SetFrame(0, INTERVAL, View.LayoutParameters.Width, height);
            topView.SetBorderInfo(INTERVAL / 20, Color.Gray, 0);
            topView.SetBackgroundColor(Color.Rgb(254, 254, 254));
            topView.Click += userPic_Click;

            // 头像标题
            MyLabel meLabel = new MyLabel(Controller);
            meLabel.SetText(LANG.getString("SET_PERSONAL_HEADPIC"));               // 标题文本
            // A y offset of 1.5 × INTERVAL centers the 2 × INTERVAL high title in the 5 × INTERVAL
            // row, since (5 - 2) / 2 = 1.5.
            meLabel.SetFrame(INTERVAL, (float)(INTERVAL * 1.5), topView.LayoutParameters.Width / 2, INTERVAL * 2);            // 尺寸大小
            meLabel.SetTextFontSizeBold(INTERVAL * 15 / 20);                  // 设置字体大小为15， 即文本行的高度为15
            meLabel.SetTextColor(Color.DarkGray);
            topView.AddSubview(meLabel);

            // 个人头像
            MyImageView userPic = new MyImageView(Controller);
            // The avatar is a square of side 4 × INTERVAL, inset INTERVAL/2 from the top. Its left
            // edge is at width - 6 × INTERVAL, so its right edge lands at width - 2 × INTERVAL,
            // where the arrow begins.
            userPic.SetFrame(topView.LayoutParameters.Width - (height + INTERVAL), INTERVAL / 2, height - INTERVAL, height - INTERVAL);
            userPic.SetBorderInfo(0, Color.Gray, INTERVAL / 3);                             // 设置边框类型
            topView.AddSubview(userPic);

            // 显示头像图片
            if (Common.UserInfoApp != null && !string.IsNullOrEmpty(Common.UserInfoApp.userPic))
            {
                //得到图网上的图片
                BaseService.ShowUriPictureAsync(Common.UserInfoApp.userPic, userPic, CommonConst.LOAD_TYPE_UIIMG);
            } else
            {
                // The default picture is used when there is no user or no userPic. Otherwise the
                // remote picture loads asynchronously into the same view.
                userPic.SetImageFromFile(Resource.Drawable.user);
            }

            // 向右小箭头
            MyImageView rightImageView = new MyImageView(Controller);
            // The arrow is an INTERVAL square placed at y = 2 × INTERVAL, so its center at 2.5 ×
            // INTERVAL matches the center of the 5 × INTERVAL row.
            rightImageView.SetFrame(topView.LayoutParameters.Width - INTERVAL*2, INTERVAL * 2, INTERVAL, INTERVAL);         // 设置大小 左右边距为10， 重叠
            rightImageView.SetImageFromFile(Resource.Drawable.rightImage);
            topView.AddSubview(rightImageView);

            View.AddSubview(topView);
        }

        // 头像被点击后响应
        void userPic_Click(object sender, EventArgs e)
        {
            MyButton button = (MyButton)sender;
            // The cast relies on objData having been set in showImageFaceItem. It is null if
            // Common.UserInfoApp was null when the row was built.
            UserInfoEntity userEntity = (UserInfoEntity)button.objData;

            Controller.ObjectData = userEntity;
            Controller.ScreenMode = CommonConst.START_FOR_CHANGE_HEADPIC;
            // This uses the same segue as the nickname row; only the ScreenMode set above differs
            // between the two.
            Controller.PerformSegue("to_set_detail", Controller);
        }

        // 显示昵称
        private void showNickNameItem()
        {
            float height = 3 * INTERVAL;
            MyButton topView = new MyButton(Controller, View);
            topView.objData = Common.UserInfoApp;
            // The row starts at 6 × INTERVAL - 1, one unit above where the avatar row ends, so the
            // two bordered rows overlap by one unit.
            topView.SetFrame(0, 6 * INTERVAL - 1, View.LayoutParameters.Width, height);
            topView.SetBorderInfo(INTERVAL / 20, Color.Gray, 0);
            topView.SetBackgroundColor(Color.Rgb(254, 254, 254));
            topView.Click += nickNameBtn_Click;

            // 昵称标题
            MyLabel meLabel = new MyLabel(Controller);
            meLabel.SetText(LANG.getString("SET_PERSONAL_NICKNAME") );               // 标题文本
            // In the 3 × INTERVAL rows, a 2 × INTERVAL label at y = 0.5 × INTERVAL is vertically
            // centered.
            meLabel.SetFrame(INTERVAL, (float)(INTERVAL * 0.5), topView.LayoutParameters.Width / 2, INTERVAL * 2);            // 尺寸大小
            meLabel.SetTextFontSizeBold(INTERVAL * 15 / 20);                  // 设置字体大小为15， 即文本行的高度为15
            meLabel.SetTextColor(Color.DarkGray);
            topView.AddSubview(meLabel);

            // 昵称
            MyLabel certInfoLabel = new MyLabel(Controller);
            // This reads Common.UserInfoApp without a null check, so the native layout needs a
            // user object to exist.
            certInfoLabel.SetText(Common.UserInfoApp.nickName);
            // The label starts at INTERVAL and is 3 × INTERVAL narrower than the row, so its
            // right-aligned text ends at width - 2 × INTERVAL, where the arrow starts.
            certInfoLabel.SetFrame(INTERVAL, (float)(INTERVAL * 0.5), topView.LayoutParameters.Width - 3 * INTERVAL, INTERVAL * 2);            // 尺寸大小
            certInfoLabel.SetTextFontSize(INTERVAL * 15 / 20);                  // 设置字体大小为15， 即文本行的高度为15
            certInfoLabel.SetTextAlignment(GravityFlags.CenterVertical | GravityFlags.Right);
            certInfoLabel.SetTextColor(Color.Gray);
            topView.AddSubview(certInfoLabel);

            // 向右小箭头
            MyImageView rightImageView = new MyImageView(Controller);
            // y = INTERVAL centers the one-INTERVAL arrow in the 3 × INTERVAL row.
            rightImageView.SetFrame(topView.LayoutParameters.Width - INTERVAL * 2, INTERVAL, INTERVAL, INTERVAL);         // 设置大小 左右边距为10， 重叠
            rightImageView.SetImageFromFile(Resource.Drawable.rightImage);
            topView.AddSubview(rightImageView);

            View.AddSubview(topView);
        }

        // 昵称被点击后响应
        void nickNameBtn_Click(object sender, EventArgs e)
        {
            MyButton button = (MyButton)sender;
            UserInfoEntity userEntity = (UserInfoEntity)button.objData;

            Controller.ObjectData = userEntity;
            // Same as the avatar handler, but with START_FOR_CHANGE_NICKNAME.
            Controller.ScreenMode = CommonConst.START_FOR_CHANGE_NICKNAME;
            Controller.PerformSegue("to_set_detail", Controller);
        }

        // 显示读书宝ID
        private void showDushubaoId()
        {
            float height = 3 * INTERVAL;
            MyButton topView = new MyButton(Controller, View);
            topView.objData = Common.UserInfoApp;
            // The nickname row ends at 9 × INTERVAL - 1, so starting at 9 × INTERVAL - 2 again
            // overlaps the rows by one unit.
            topView.SetFrame(0, 9 * INTERVAL - 2, View.LayoutParameters.Width, height);
            topView.SetBorderInfo(INTERVAL / 20, Color.Gray, 0);
            // No Click handler is attached, so this row only displays the ID even though it is a
            // button.
            topView.SetBackgroundColor(Color.Rgb(254, 254, 254));

            // 读书宝ID标题
            MyLabel meLabel = new MyLabel(Controller);
            meLabel.SetText(LANG.getString("SET_PERSONAL_DUSHUBAOID"));               // 标题文本
            meLabel.SetFrame(INTERVAL, (float)(INTERVAL * 0.5), topView.LayoutParameters.Width / 2, INTERVAL * 2);            // 尺寸大小
            meLabel.SetTextFontSizeBold(INTERVAL * 15 / 20);                  // 设置字体大小为15， 即文本行的高度为15
            meLabel.SetTextColor(Color.DarkGray);
            topView.AddSubview(meLabel);

            // 读书宝ID
            MyLabel certInfoLabel = new MyLabel(Controller);
            certInfoLabel.SetText(Common.UserInfoApp.userId);
            // The label starts at INTERVAL and is 2 × INTERVAL narrower than the row, so the
            // right-aligned ID ends INTERVAL from the right edge. This row has no arrow.
            certInfoLabel.SetFrame(INTERVAL, (float)(INTERVAL * 0.5), topView.LayoutParameters.Width - 2 * INTERVAL, INTERVAL * 2);            // 尺寸大小
            certInfoLabel.SetTextFontSize(INTERVAL * 15 / 20);                  // 设置字体大小为15， 即文本行的高度为15
            certInfoLabel.SetTextAlignment(GravityFlags.CenterVertical | GravityFlags.Right);
            certInfoLabel.SetTextColor(Color.Gray);
            topView.AddSubview(certInfoLabel);

            View.AddSubview(topView);
        }

     }

}
