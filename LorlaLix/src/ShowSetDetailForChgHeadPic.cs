/*
 * Shows the avatar of the user held in Common.UserInfoApp as a full-width square on a black
 * background and lets the user replace it. The camera button in the header opens a two-item
 * dialog. Its first item sets ScreenMode to START_FOR_SEL_AVATAR and segues to "to_open_folder".
 * ReShowAvatar puts a given bitmap on screen, keeps it in selectBitmap and submits it at once,
 * because the submit button is created hidden. Submitting sends the image bytes through
 * WebUserService.SetUserInfo on a worker task. Back on the UI thread it saves the user info to the
 * local JSON file and segues to "to_set".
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
    /// <summary>
    /// 修改头像
    /// </summary>
    public class ShowSetDetailForChgHeadPic : BaseShowSetDetail
    {
        private MyTextField userIdField;
        private MyImageView imageFace;
        /// <summary>
        /// This is the bitmap to send. It must be assigned before submitBtn_Click runs, because
        /// that method reads its bytes, width and height.
        /// </summary>
        private Bitmap selectBitmap = null;

        private string Lang = Common.Lang;

        public ShowSetDetailForChgHeadPic(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_AVATAR"))
        {
            uiConfig();
        }

        public void uiConfig()
        {
            //得到Activity之间传递的数据
            UserInfoEntity entity = Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfoEntity>(Controller.ObjectData.ToString());

            // 本人头像
            float aspect = 1f;             // 全屏显示
            imageFace = new MyImageView(Controller);
            // The square has side ScreenWidth and its top at (ScreenHeight - ScreenWidth) / 2, so
            // it is vertically centered. The bundled default picture stays until a remote one
            // loads.
            imageFace.SetFrame(0, (Common.ScreenHeight - Common.ScreenWidth * aspect)/2, Common.ScreenWidth, Common.ScreenWidth * aspect);
            imageFace.SetImageFromFile(Resource.Drawable.user);
            View.AddSubview(imageFace);

            ScrollView.SetBackgroundColor(Color.Black);                 //全屏的时候，scrollView的背景是黑色
            if (Common.UserInfoApp != null && !string.IsNullOrEmpty(Common.UserInfoApp.userPic))
            {
                //得到图网上的图片
                BaseService.ShowUriPictureAsync(Common.UserInfoApp.userPic, imageFace, CommonConst.LOAD_TYPE_UIIMG);
            }

            float buttonHeight = Common.ScreenWidth / 16;
            MyButton btn = new MyButton(Controller);
            // The button is ScreenWidth/16 high and 1.5 times that wide, right-aligned with an
            // INTERVAL margin and centered in a band ScreenWidth/10 high. For ScreenWidth 1080 it
            // is 101.25 × 67.5 at y 20.25.
            btn.SetFrame(Common.ScreenWidth - INTERVAL - 1.5f * buttonHeight, (Common.ScreenWidth / 10 - buttonHeight) / 2, 1.5f * buttonHeight, buttonHeight);
            btn.SetBackgroundColor(Color.Blue);
            btn.SetBackgroundImage(Resource.Drawable.camra);
            btn.Click += selPicBtn_Click;
            HeadView.AddSubview(btn);                                         // 必须加在View上， 否则会被和掉

            // 提交按钮
            MyButton submitBtn = new MyButton(Controller);
            submitBtn.SetFrame((Common.ScreenWidth - 4 * INTERVAL) / 2, 2 * INTERVAL, 4 * INTERVAL, 2 * INTERVAL);
            submitBtn.SetBackgroundColor(Color.Red);
            submitBtn.Click += submitBtn_Click;
            submitBtn.SetTitle(LANG.getString("LANG_BTN_SUBMIT"));
            // Because the button is hidden, submission only happens through ReShowAvatar.
            submitBtn.SetHidden(true);
            View.AddSubview(submitBtn);
        }

        public void ReShowAvatar(Bitmap image)
        {
            imageFace.SetImageWithBitmap(image);
            selectBitmap = image;

            // Passes null sender and args, which submitBtn_Click never reads.
            submitBtn_Click(null, null);
        }

        // 选择图片button 事件
        void selPicBtn_Click(object sender, EventArgs e)
        {
            String[] items = { LANG.getString("LANG_BTN_CHOOSE_PIC"), LANG.getString("LANG_BTN_CANCEL") };
            AlertDialog.Builder altDlg = new AlertDialog.Builder(Controller);
            // a.Which is the index of the tapped entry in items.
            altDlg.SetItems(items, (s, a) =>
            {
                // 点击后的动作

                DialogItemSelected(a.Which);           // 调用处理图片函数
            });
            altDlg.Create().Show();
        }

        // 提交按钮点击事件
        private void submitBtn_Click(object sender, EventArgs e)
        {
            // 开始动画
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

            // 初始化数据
            UserInfoEntity entity = Common.UserInfoApp;

            byte[] imgData = UIImageToByte.ImageToByteForFullColor(selectBitmap);

            // entity is the very object held in Common.UserInfoApp, so this change to userPic
            // stays in the shared user info even if the service call later returns null.
            entity.userPic = "userpic.jpg";
            
            // 显示
            SetTitleText("waiting for saving...");

            // 在线程中执行
            Task.Run(() =>
            {
                // 更新用户信息
                Common.UserInfoApp = WebUserService.SetUserInfo(Controller, entity, imgData, selectBitmap.Width, selectBitmap.Height) ?? Common.UserInfoApp;

                // 回UI线程， 取消动画
                Controller.RunOnUiThread(() =>
                {
                    // Common.UserInfoApp now holds the service result, or its previous value when
                    // SetUserInfo returned null. The indicator is stopped here because view
                    // changes belong on the UI thread.
                    indicatorView.StopAnimating();

                    // Writing the local user file is skipped when no user info is held.
                    if (Common.UserInfoApp != null)
                    {
                        FileSystemForUserInfo.WriteJsonForUserInfo(CommonFileNameConst.JSON_PATH_USER, Common.UserInfoApp);
                    }

                    // 返回设置页面
                    Controller.BackToInfo = "chguserinfo";
                    // The segue back to settings runs after the save whether or not the service
                    // call succeeded.
                    Controller.PerformSegue("to_set", Controller);
                    return;
                });
            });

        }

        // 处理图片  参数 （要处理的项目）
        private void DialogItemSelected(int item)
        {
            // The index comes from the dialog. Case 0 is the choose-picture entry; 1 (cancel) and
            // any other value fall to default and do nothing.
            switch (item)
            {
                case 0:
                    // 此处弹出相册选择图片框
                    Controller.ScreenMode = CommonConst.START_FOR_SEL_AVATAR;                   // 表示选择个人头像
                    Controller.PerformSegue("to_open_folder", Controller);

                    break;
                default:

                    break;
            }
        }

    }
}
