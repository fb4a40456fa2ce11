/*
 * Builds the shared frame for the settings detail screens and the activity that hosts them. The
 * base class optionally adds a grey header with a centred title, then a white body view and,
 * inside the body, a scroll view that the subclasses fill while their constructors run.
 * ShowSetDetailController chooses which screen to build from ScreenMode each time it starts,
 * unless it is flagged as a restart. It forwards ScreenMode and ObjectData when navigating to
 * "to_set_info" or "to_open_folder". When a child activity returns, it rebuilds the feedback list
 * or writes back a chosen avatar.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.App;
using Android.OS;
using Android.Runtime;
using CommonTool;
using Java.Lang;

namespace LorlaLix
{
    public class BaseShowSetDetail
    {
        /// <summary>
        /// Body area under the header; subclasses add rows either here or to ScrollView.
        /// </summary>
        protected MyView View = null;
        protected BaseController Controller = null;
        protected MyScrollView ScrollView = null;
        /// <summary>
        /// Stays null when the constructor receives an empty title, so SetTitleText needs a screen
        /// that was built with a title.
        /// </summary>
        private MyLabel LabelTitle = null;
        //头部的区域
        protected MyView HeadView = null;

        protected BaseShowSetDetail(RelativeLayout view, BaseController controller, string titleText)
        {
            Controller = controller;

            View = new MyView(Controller);

            // A sixteenth of the screen width; for a width of 1080 this is 67.5.
            float tempInterval = Common.ScreenWidth / 16;

            //头部显示区域
            if (!string.IsNullOrEmpty(titleText))
            {
                HeadView = new MyView(Controller);
                // The header is a tenth of the width tall, for example 108 px on a 1080 px wide
                // screen.
                HeadView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
                HeadView.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));

                LabelTitle = new MyLabel(Controller);


                LabelTitle.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));
                // The label is inset by INTERVAL + 1.5 * tempInterval on both sides and its width
                // is reduced by twice that, so the title stays centred in the header.
                LabelTitle.SetFrame(CommonConst.INTERVAL + (float)(1.5 * tempInterval), 0, Common.ScreenWidth - (float)(2 * (CommonConst.INTERVAL + 1.5 * tempInterval)), Common.ScreenWidth / 10);
                LabelTitle.SetTextAlignment(GravityFlags.Center);
                LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                LabelTitle.Text = titleText;
                HeadView.AddSubview(LabelTitle);
                view.AddView(HeadView);

                // The body starts below the header and is shorter by the same height, so the two
                // never overlap.
                View.SetFrame(0, Common.ScreenWidth / 10, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
            }
            else
            {
                // With no title the body takes the whole screen.
                View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
            }

            //页面本体
            View.SetBackgroundColor(Android.Graphics.Color.White);
            view.AddView(View);

            // The scroll view height is always ScreenHeight - ScreenWidth/9 - INTERVAL, whether or
            // not a header was added.
            ScrollView = new MyScrollView(Controller, View);
            ScrollView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 9 - CommonConst.INTERVAL);
            View.AddSubview(ScrollView);
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            Controller.PerformSegue("to_set", Controller);
        }

        /** 修改标题文字 **/
        public void SetTitleText(string titleText)
        {
            LabelTitle.Text = titleText;
        }

        /** 显示页面关闭 **/
        public void close()
        {
            // Clears only the body's children; the header added to the layout stays in place.
            View.RemoveAllViews();
        }

    }

    /// <summary>
    /// The activity is locked to portrait, and the window resizes when the soft keyboard opens.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ShowSetDetailController : BaseController
    {
        /// <summary>
        /// These are kept in fields so that BackToSetDetailController can push a returned avatar
        /// and OnStop can stop the recite audio.
        /// </summary>
        private ShowSetDetailForChgHeadPic classOfChgHeadPic = null;
        private ShowSetDetailForRecite classOfRecite = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            FromPage = "to_set_detail";
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_show_set_detail);
            // Registers PrepareForSegue as the callback that fills the intent on outgoing segues.
            SetBaseController(PrepareForSegue);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // A flagged restart keeps the screen already in memory and clears the flag, so the
            // next start rebuilds the screen.
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }

            // Each comparison calls Equals on the constant, so a null or unknown ScreenMode
            // matches nothing and no screen is built.
            if (CommonConst.START_FOR_HELP.Equals(ScreenMode))
            {
                //显示HELP
                ShowSetDetailForHelp showSetDetailForHelp = new ShowSetDetailForHelp(View, this);


            }
            else if (CommonConst.START_FOR_FEEDBACK.Equals(ScreenMode))
            {
                //显示FEEDBAck
                ShowSetDetailForFeedback showSetDetailForFeedback = new ShowSetDetailForFeedback(View, this);


            }
            else if (CommonConst.START_FOR_PRIVACY.Equals(ScreenMode))
            {
                //显示PRIVACY
                ShowSetDetailForPrivacy showSetDetailForPrivacy = new ShowSetDetailForPrivacy(View, this);


            }
            else if (CommonConst.START_FOR_NOTIFICATION.Equals(ScreenMode))
            {
                //显示Notification 信息详细画面
                ShowSetDetailForNotification showSetDetailForNotification = new ShowSetDetailForNotification(View, this);


            }
            else if (CommonConst.START_FOR_LANGUAGE.Equals(ScreenMode))
            {
                //显示语言选择 信息详细画面
                ShowSetDetailForLanguage showSetDetailForLanguage = new ShowSetDetailForLanguage(View, this);

            }
            else if (CommonConst.START_FOR_CHANGE_NICKNAME.Equals(ScreenMode))
            {
                //显示设置昵称
                ShowSetDetailForChgNickName showSetDetailForChgNickName = new ShowSetDetailForChgNickName(View, this);

            }
            else if (CommonConst.START_FOR_CHANGE_HEADPIC.Equals(ScreenMode))
            {
                //设置头像

                classOfChgHeadPic = new ShowSetDetailForChgHeadPic(View, this);
            }
            else if ("recite_jun".Equals(ScreenMode) || "recite_random".Equals(ScreenMode) || "recite_unfinish".Equals(ScreenMode) || "recite_settled".Equals(ScreenMode))
            {
                // All four recite modes share one screen class; it is stored in a field so OnStop
                // can reach it.
                classOfRecite = new ShowSetDetailForRecite(View, this);
            }
        }
        protected override void OnStop()
        {
            base.OnStop();
            // Stops the recite audio whenever the activity leaves the foreground.
            if (classOfRecite != null)
            {
                classOfRecite.CloseAudio();
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // If the stored size is landscape, width and height are swapped so the layout maths
            // stays portrait; for example 1920x1080 becomes 1080x1920.
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float temp = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = temp;
            }

            // The screen is refreshed only for the parent request code, an Ok result and non-null
            // data.
            if (requestCode == Common.REQUEST_PARENT_CODE)
            {
                if (Result.Ok.Equals(resultCode))
                {
                    if (data != null)
                    {
                        //读取信息，对画面进行刷新,不重新构建,跳回时只需要对内存中的画面进行修改
                        BackToSetDetailController(data);
                    }
                }
            }
        }

        /** 传递页面值 **/
        public void PrepareForSegue(string to, Intent intent)
        {
            // "to_start" and any unmatched target get no extras; the two other targets carry the
            // mode and object data on.
            if (string.Equals(to, "to_start"))
            {
                //不传值
            }
            else if (string.Equals(to, "to_set_info"))
            {
                intent.PutExtra("ScreenMode", ScreenMode);
                //意见参考
                SetObjectDataToIntent(intent, ObjectData);

            }
            else if (string.Equals(to, "to_open_folder"))
            {
                intent.PutExtra("ScreenMode", ScreenMode);
                SetObjectDataToIntent(intent, ObjectData);

            }

        }

        /** 页面值返回 **/
        public void BackToSetDetailController(Intent intent)
        {
            if (intent != null)
            {
                // BackToInfo is overwritten only when the extra is present; otherwise the previous
                // value stays and is used in the check below.
                if (intent.HasExtra("BackToInfo"))
                {
                    BackToInfo = intent.GetStringExtra("BackToInfo");
                }
            }

            if (intent != null)
            {
                // A "feedback" return builds a fresh feedback screen, whose views are added to the
                // same layout again.
                if ("feedback".Equals(BackToInfo))
                {
                    //返回反馈画面
                    ShowSetDetailForFeedback showSetDetailForFeedback = new ShowSetDetailForFeedback(View, this);

                }
            }


            // 回写头像
            if (classOfChgHeadPic != null && StartOpenFolderController.ForBackBitmap != null)
            {
                // The static bitmap is cleared after use so the same avatar is not applied again
                // on a later return.
                classOfChgHeadPic.ReShowAvatar(StartOpenFolderController.ForBackBitmap);
                StartOpenFolderController.ForBackBitmap = null;
            }


        }

    }
}
