/*
 * Lets the user edit their nickname. uiConfig deserializes the user from
 * Controller.ObjectData.ToString(), so that string must be UserInfoEntity JSON, then pre-fills a
 * text field and adds a submit button near the bottom of the view. On submit a fresh copy is
 * deserialized from the same ObjectData, and only its nickName is replaced with the trimmed field
 * text. That copy goes to WebUserService.SetUserInfo on a worker task with no image data and zero
 * dimensions. The UI thread then stops the indicator, writes Common.UserInfoApp to the local JSON
 * file and segues to "to_set".
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using FileSystem;
using CommonTool;

using static CommonTool.CommonConst;

namespace LorlaLix
{
    public class ShowSetDetailForChgNickName : BaseShowSetDetail
    {
        private MyTextField nickNameField;

        private string Lang = Common.Lang;

        public ShowSetDetailForChgNickName(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_CHG_NICKNAME"))
        {
            uiConfig();
        }

        public void uiConfig()
        {
            //得到Activity之间传递的数据
            UserInfoEntity entity = Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfoEntity>(Controller.ObjectData.ToString());

            // 昵称输入框
            nickNameField = new MyTextField(Controller);
            // The field spans the view width less an INTERVAL margin on each side and is 2 ×
            // INTERVAL high.
            nickNameField.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
            nickNameField.SetKeyboardType(InputTypes.ClassText);                                                                    // 显示为普通输入键盘
            nickNameField.SetBackgroundColor(Color.White);                                                                       // 背景为白色 
            nickNameField.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.Gray, CommonConst.INTERVAL * 5 / 20);                           // 边界为浅灰色， 是一条线
            nickNameField.SetPadding(CommonConst.INTERVAL * 6 / 20);                                                                // 设置内边距为10， 即输入的文字离边距为10
            nickNameField.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);                                                           // 设置字体大小为15， 即文本行的高度为15
            // Any focus change, gained or lost, ends editing so that the soft keyboard is
            // dismissed.
            nickNameField.FocusChange += (sender, args) => { nickNameField.EndEditing(true); };          // 取消输入框的键盘
            nickNameField.SetText(entity.nickName);        // 设置文本
            View.AddSubview(nickNameField);

            // 提交按钮
            MyButton submitBtn = new MyButton(Controller);
            submitBtn.SetTitleColor(Color.Black);
            submitBtn.SetBackgroundColor(Color.Rgb(238, 238, 238));
            submitBtn.SetTitle(LANG.getString("LANG_BTN_SUBMIT"));                                    // 标题为提交
            submitBtn.SetBorderInfo(CommonConst.INTERVAL / 10, Color.Gray, CommonConst.INTERVAL / 2);                      // 边界为浅灰色， 有圆角
            // The button is 8 × INTERVAL wide, centered horizontally, with its top 6 × INTERVAL
            // above the bottom of the view.
            submitBtn.SetFrame((View.LayoutParameters.Width - 8 * CommonConst.INTERVAL) / 2, View.LayoutParameters.Height - 6 * CommonConst.INTERVAL, 8 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            submitBtn.Click += submitBtn_Click;
            View.AddSubview(submitBtn);
        }

        // 提交按钮点击事件
        private void submitBtn_Click(object sender, EventArgs e)
        {
            // 开始动画
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

            // 初始化数据
            UserInfoEntity entity = Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfoEntity>(Controller.ObjectData.ToString());
            // Trim removes leading and trailing spaces only. An empty result is still sent as it
            // is.
            entity.nickName = nickNameField.Text.Trim();

            // 在线程中执行
            Task.Run(() =>
            {
                // 更新用户信息
                Common.UserInfoApp = WebUserService.SetUserInfo(Controller, entity, null, 0, 0) ?? Common.UserInfoApp;

                // 回UI线程， 取消动画
                Controller.RunOnUiThread(() =>
                {
                    // Common.UserInfoApp now holds the service result, or the value it had before
                    // if that result was null, and this is what gets saved.
                    indicatorView.StopAnimating();

                    // 保存
                    FileSystemForUserInfo.WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);

                    // 返回到上一个页面
                    Controller.BackToInfo = "chguserinfo";
                    // Navigation back happens after the local save regardless of the service
                    // result.
                    Controller.PerformSegue("to_set", Controller);
                    return;
                });
            });

        }

    }
}
