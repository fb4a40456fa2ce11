/*
 * Shows a language picker with three fixed rows, marking the current language with a check image.
 * Tapping a row only moves the check and records the code in the pending Lang field. Submit is the
 * step that applies it: it sets Common.Lang, writes it to the user JSON file, sets BackToInfo to
 * "chglang" and navigates to "to_set".
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.App;
using Android.OS;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    public class ShowSetDetailForLanguage : BaseShowSetDetail
    {
        /// <summary>
        /// Holds the pending choice, starting at the current language, until submit copies it back.
        /// </summary>
        private string Lang = Common.Lang;

        public ShowSetDetailForLanguage(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_TITLE_LANGUAGE"))
        {
            uiConfig();
        }

        /** UI设置 **/
        public void uiConfig()
        {
            int count = 0;
            //语言选项条
            addItemForLanguage("简体中文", "Zh", count++);
            addItemForLanguage("日本語", "Ja", count++);
            addItemForLanguage("English", "En", count++);

            //提交ボタン
            MyButton btnSubmit = new MyButton(Controller);
            btnSubmit.SetTitleColor(Android.Graphics.Color.Black);
            btnSubmit.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));
            btnSubmit.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Android.Graphics.Color.Gray, CommonConst.INTERVAL * 10 / 20);
            btnSubmit.SetTitle(LANG.getString("LANG_BTN_SUBMIT"));
            // Submit is 8 INTERVALs wide and 2 tall, centred horizontally with its top 6 INTERVALs
            // above the bottom of the body.
            btnSubmit.SetFrame((View.LayoutParameters.Width - (8 * CommonConst.INTERVAL)) / 2, View.LayoutParameters.Height - (6 * CommonConst.INTERVAL), 8 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnSubmit.Click += submitBtn_Click;

            View.AddSubview(btnSubmit);
        }

        /** 按下提交按钮 **/
        private void submitBtn_Click(object sender, EventArgs e)
        {
            // The language takes effect only here; tapping a row does not change Common.Lang.
            Common.Lang = Lang;
            //磁盘更新
            FileSystemForUserInfo.WriteJsonForLang(CommonFileNameConst.JSON_PATH_USER, Common.Lang);
            //返回到relogin
            Controller.BackToInfo = "chglang";
            Controller.PerformSegue("to_set", Controller);

        }

        /** 增加一条语言 **/
        private void addItemForLanguage(string title, string lang, int count)
        {
            float heightPic = CommonConst.INTERVAL * 2;
            MyButton languageBtn = new MyButton(Controller, View);
            // The language code travels on the button and is read both by the click handler and by
            // the check-refresh loop.
            languageBtn.objData = lang;
            languageBtn.SetTitleColor(Android.Graphics.Color.Black);
            languageBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));
            languageBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, 0);
            // Rows step down by heightPic - 1 so their borders overlap; with INTERVAL 40 they
            // start at 40, 119 and 198.
            languageBtn.SetFrame(0, (count * (heightPic - 1)) + CommonConst.INTERVAL, View.LayoutParameters.Width, heightPic);
            languageBtn.Click += listItem_Click;

            //语言标题
            MyLabel languageTitle = new MyLabel(Controller);
            languageTitle.SetFrame(CommonConst.INTERVAL, 0, languageBtn.LayoutParameters.Width - CommonConst.INTERVAL, languageBtn.LayoutParameters.Height);
            languageTitle.SetTextAlignment(GravityFlags.Left | GravityFlags.CenterVertical);
            languageTitle.Text = title;
            languageTitle.ClearBackgroundColor();
            languageBtn.AddSubview(languageTitle);

            //语言选择图片
            MyImageView languagePic = new MyImageView(Controller);
            languagePic.SetFrame(languageBtn.LayoutParameters.Width - languageBtn.LayoutParameters.Height, CommonConst.INTERVAL / 2, languageBtn.LayoutParameters.Height - CommonConst.INTERVAL, languageBtn.LayoutParameters.Height - CommonConst.INTERVAL);
            languageBtn.AddSubview(languagePic);
            // Only the row that matches the active language gets the check when the screen is
            // built.
            if (Common.Lang.Equals(lang))
            {
                languagePic.SetImageFromFile(Resource.Drawable.ic_language_check);
            }
            View.AddSubview(languageBtn);
        }

        /** 选择语言 **/
        private void listItem_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;

            //查找图像btn
            string lang = (string)btn.objData;

            //换一种语言显示
            Lang = lang;

            //循环查找文字+语言选择图片按钮
            for (int i = 0; i < View.ChildCount; i++)
            {
                //读取第i个子控件
                Android.Views.View childView = View.GetChildAt(i);
                //是MyButton类型就进行图片清除
                if (childView is MyButton)
                {
                    MyButton myBtn = (MyButton)childView;

                    // The first MyButton without ForAddViews ends the whole scan, so children
                    // after it are not visited.
                    if (myBtn.ForAddViews == null)
                    {
                        break;
                    }

                    string langTemp = (string)myBtn.objData;
                    for (int j = 0; j < myBtn.ForAddViews.ChildCount; j++)
                    {
                        //读取第j个子控件
                        Android.Views.View childView2 = myBtn.ForAddViews.GetChildAt(j);

                        //是MyImageView类型就进行图片清除
                        if (childView2 is MyImageView)
                        {
                            MyImageView myImageView = (MyImageView)childView2;

                            //对每个语言进行图片的空白刷新
                            if (Lang.Equals(langTemp))
                            {
                                myImageView.SetImageFromFile(Resource.Drawable.ic_language_check);
                            }
                            else
                            {
                                myImageView.ClearImageFromFile();
                            }
                        }
                    }


                }
            }
        }
    }
}
