/*
 * Lists the user's reading history from a local JSON file named after Common.UserId. A configured
 * web page is shown instead when PageIsWebInfo.showSetForRireki.ispage is not "0". Each entry
 * becomes a row with a cover, a "(n-m)" number label, a title label and a red delete button just
 * past the screen's right edge. A transparent button over the row handles touches: a horizontal
 * swipe slides the row 4 × INTERVAL left to reveal delete, or back to close it. A tap opens the
 * book or deletes the entry, depending on whether the row is open and where the tap lands.
 * Deleting rewrites the file and rebuilds every row from it.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using FileSystem;
using CommonTool;

using static CommonTool.CommonConst;

namespace LorlaLix
{
    /// <summary>
    /// 读书历史页面
    /// </summary>
	public class ShowSetForRireki : BaseShowSet
    {
        public ShowSetForRireki(RelativeLayout view, ShowSetController controller, string title) : base(view, controller, title)
        {
            // 判断是不是通过WEB服务展示 此处是否有HTML文件
            if (!"0".Equals(Common.PageIsWebInfo.showSetForRireki.ispage))
            {
                // 显示WebView
                uiConfigForWeb(Common.PageIsWebInfo.showSetForRireki.url);

                //设置注册回调方法
                Controller.setMethodByJs = SetMethodByJs;
                Controller.getMethodByJs = GetMethodByJs;

            }
            else
            {
                uiConfig();           // 显示界面
            }
        }

        public void uiConfig()
        {
            // 获取读书历史
            String path = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
            // ReadJsonForRireki may return null, in which case no rows are added.
            JsonContent jsonContent = FileSystemForRireki.ReadJsonForRireki(path);

            // 添加子项
            if (jsonContent != null)
            {
                for (int i = 0; i < jsonContent.Rireki.Count; i++)
                {
                    addItems(i, jsonContent.Rireki[i]);
                }
            }
        }

        // 添加子项目
        private void addItems(int i, BookRirekiEntity entity)
        {
            // 行
            float oneItemHeight = (float)(INTERVAL * 2.5);
            // For example, with INTERVAL 20, oneItemHeight is 50 and interval is 16, because the
            // cast truncates 16.67.
            int interval = (int)(oneItemHeight / 3);

            // 边框生成
            MyView oneRirekiView = new MyView(Controller);
            // The row is ScreenWidth + 4 × INTERVAL wide, so the 4 × INTERVAL delete button at x =
            // ScreenWidth fits beside the content off-screen. Its height is the cover height plus
            // interval.
            oneRirekiView.SetFrame(0, interval, Common.ScreenWidth + INTERVAL * 4, oneItemHeight * 1.5f + interval);
            ScrollView.AddLinearSubview(oneRirekiView);

            // 封面
            MyImageView bookPicImage = new MyImageView(Controller);
            // The cover is oneItemHeight wide and 1.5 times as tall. The placeholder picture stays
            // until the remote cover loads.
            bookPicImage.SetFrame(interval, 0, oneItemHeight, oneItemHeight * 1.5f);
            bookPicImage.SetBorderInfo(INTERVAL / 20, Color.Gray, INTERVAL * 5 / 20);                             // 设置边框类型
            bookPicImage.SetImageFromFile(Resource.Drawable.book_nopic);
            BaseService.ShowUriPictureAsync(entity.bookPic, bookPicImage, CommonConst.LOAD_TYPE_UIIMG_FULL);
            oneRirekiView.AddSubview(bookPicImage);

            // 番号
            MyLabel bookInfoLabel = new MyLabel(Controller);
            bookInfoLabel.SetFrame(oneItemHeight + interval + INTERVAL / 4, 0, Common.ScreenWidth - oneItemHeight * 1.5f, oneItemHeight * 1.5f / 2);
            // Takes the last six characters of yqrCd as two three-digit groups and parses each to
            // drop leading zeros. A code ending "012034" gives " (12-34)" followed by bookMei.
            // Substring throws when yqrCd has fewer than six characters, and Int32.Parse throws
            // when a group is not numeric.
            bookInfoLabel.Text = " ("+ Int32.Parse(entity.yqrCd.Substring(entity.yqrCd.Length - 6, 3)).ToString() + "-"
                + Int32.Parse(entity.yqrCd.Substring(entity.yqrCd.Length - 3, 3)).ToString()  + ")" + entity.bookMei;
            bookInfoLabel.SetBackgroundColor(Color.Rgb(238, 255, 255));
            bookInfoLabel.SetTextFontSize(INTERVAL * 17 / 20);   
            oneRirekiView.AddSubview(bookInfoLabel);

            // 标题 
            MyLabel afterLabel = new MyLabel(Controller);
            afterLabel.SetBackgroundColor(Color.Rgb(221, 255, 255));
            // This label fills the lower half of the cover height, directly under the number
            // label.
            afterLabel.SetFrame(oneItemHeight + interval + INTERVAL / 4, oneItemHeight * 1.5f / 2, Common.ScreenWidth - oneItemHeight * 1.5f, oneItemHeight * 1.5f / 2);
            afterLabel.SetTextAlignment(GravityFlags.Left);            //设置在文本框中左对齐
            afterLabel.Text = " " + entity.title;
            afterLabel.SetTextFontSize(INTERVAL * 16 / 20);
            oneRirekiView.AddSubview(afterLabel);

            // 中间点击按钮   <1> bookPicImage:点击下载书的信息  <2> deleteRirekiBtn: 点击删除这本书
            MyButton subView = new MyButton(Controller);
            // A transparent button covers the cover and both labels. Its Touch handler below
            // decides what a touch means and may call either click handler with this button as
            // sender.
            subView.SetFrame(interval, 0, Common.ScreenWidth - interval, oneItemHeight * 1.5f);
            subView.Click += bookPicBtn_Click;
            subView.ClearBackgroundColor();                             // 背景透明显示
            // Both buttons carry the same yqrCd, so either handler gets the right code whichever
            // button it receives as sender.
            subView.objData = entity.yqrCd;
            oneRirekiView.AddSubview(subView);

            // 删除按钮
            MyButton deleteRirekiBtn = new MyButton(Controller);
            // The button starts at x = ScreenWidth and stays outside the visible area until the
            // row slides left by 4 × INTERVAL.
            deleteRirekiBtn.SetFrame(Common.ScreenWidth, 0, (int)INTERVAL * 4, oneItemHeight * 1.5f);
            deleteRirekiBtn.Click += deleteRirekiBtn_Click;
            deleteRirekiBtn.SetBackgroundColor( Color.Red);
            deleteRirekiBtn.SetTitleColor(Color.White);
            deleteRirekiBtn.SetTitleFont(INTERVAL * 15 / 20, true);
            deleteRirekiBtn.SetTitle(LANG.getString("LANG_RIREKI_DEL"));           // 删除按钮
            deleteRirekiBtn.objData = entity.yqrCd;
            oneRirekiView.AddSubview(deleteRirekiBtn);

            // This touch state lives in the closure, one set per row, and persists between
            // gestures. isLeft records whether the row is currently slid open.
            float oldX = 0, oldY = 0, newX = 0, newY = 0;
            bool isLeft = false;
            subView.Touch += (sender, e) =>
            {
                // 击中按钮查看历史读书的信息对象
                MyButton button = subView;
                // Mask strips the pointer-index bits, so only the kind of action is compared.
                switch (e.Event.Action & MotionEventActions.Mask)
                {
                    // 按下
                    case MotionEventActions.Down:
                        {
                            oldX = e.Event.GetX();
                            oldY = e.Event.GetY();
                        }
                        break;
                    // 移动
                    case MotionEventActions.Move:
                        {
                            newX = e.Event.GetX();
                            newY = e.Event.GetY();
                            // A move counts as a swipe only when the horizontal distance from the
                            // Down point beats the vertical one and exceeds INTERVAL / 2. The
                            // check runs on every Move event.
                            if (Math.Abs(newX - oldX) > Math.Abs(newY - oldY) && Math.Abs(newX - oldX) > INTERVAL / 2)
                            {                                
                                float destX = 0.0f, destY = 0.0f;
                                // A right swipe on an open row animates X from -4 × INTERVAL back
                                // to 0. A left swipe on a closed row animates from 0 to -4 ×
                                // INTERVAL. destX and destY are the animation's start and end X,
                                // not an X/Y pair.
                                if (newX > oldX && isLeft)
                                {
                                    destX = -4 * INTERVAL;
                                    destY = 0.0f;
                                    isLeft = false;
                                }
                                else if (newX < oldX && ! isLeft)
                                {
                                    destX = 0.0f;
                                    destY = -4 * INTERVAL;
                                    isLeft = true;
                                }
                                else
                                {
                                    // A swipe toward the side the row already sits on does
                                    // nothing. This return leaves only the lambda.
                                    return;
                                }

                                // 动画
                                TranslateAnimation translate = new TranslateAnimation(
                                destX, destY,                                 //X方向 起点,终点
                                0, 0);                                        //Y方向 起点,终点
                                // FillAfter keeps the row at its end position once the 500 ms
                                // slide finishes.
                                translate.FillAfter = true;
                                translate.RepeatCount = 0;                                     //播放动画
                                translate.Duration = 500;
                                translate.AnimationEnd += (a, by) =>
                                {
                                };
                                 oneRirekiView.StartAnimation(translate);                //开始动画
                            }

                        }
                        break;
                    // 放开动作
                    case MotionEventActions.Up:
                        newX = e.Event.GetX();
                        newY = e.Event.GetY();
                        // Only a near-stationary touch, under INTERVAL / 4 on each axis since
                        // Down, counts as a tap. A swipe ends without triggering either click.
                        if (Math.Abs(newX - oldX) < INTERVAL / 4 && Math.Abs(newY - oldY) < INTERVAL / 4)
                        {
                            if (isLeft)
                            {
                                // With the row open, a tap within 4 × INTERVAL of the right screen
                                // edge, where the delete button now shows, deletes the entry. A
                                // tap elsewhere opens the book.
                                if (Common.ScreenWidth - newX < 4 * INTERVAL)
                                {
                                    deleteRirekiBtn_Click(sender, e);
                                }
                                else
                                {
                                    bookPicBtn_Click(sender, e);
                                }
                            }
                            else
                            {
                                bookPicBtn_Click(sender, e);
                            }
                        }
                        break;
                    // 动作结果判断
                    default:
                        string sustatus = string.Empty;
                        break;
                }
            };

        }

        // 读书历史本单击事件
        void bookPicBtn_Click(object sender, EventArgs e)
        {
            MyButton button = (MyButton)sender;
            String yqrCode = (String)button.objData;

            Controller.YqrCode = yqrCode;
            Controller.ScreenMode = "MODE_BOOK_1";
            // YqrCode and the "MODE_BOOK_1" ScreenMode are placed on the controller before the
            // segue to the detail screen.
            Controller.PerformSegue("to_detail", Controller);
        }
        // 删除读书历史
        void deleteRirekiBtn_Click(object sender, EventArgs e)
        {
            MyButton button = (MyButton)sender;
            String yqrCode = (String)button.objData;

            string path = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
            // The entry with this yqrCd is removed from the file first. All rows are then dropped
            // and rebuilt from the re-read file, so each row's closure and isLeft start fresh.
            FileSystemForRireki.RemoveJsonForRireki(path, yqrCode);

            ScrollView.RemoveAllViews();                          // 清除所有的view

            // 获取读书历史
            JsonContent jsonContent = FileSystemForRireki.ReadJsonForRireki(path);

            // 添加子项
            if (jsonContent != null)
            {
                for (int i = 0; i < jsonContent.Rireki.Count; i++)
                {
                    addItems(i, jsonContent.Rireki[i]);
                }
            }
        }

    }

}
