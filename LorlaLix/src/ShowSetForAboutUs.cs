/*
 * Shows the about-us screen either as a web page or as a native logo with two centred text lines,
 * chosen by the ispage flag. In web mode it also registers the base page's script command handlers
 * on the controller.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Graphics;
using Android.Util;
using CommonTool;

namespace LorlaLix
{
    public class ShowSetForAboutUs : BaseShowSet
    {
        private MyImageView AboutUsPic { get; set; }

        public ShowSetForAboutUs(RelativeLayout view, BaseController controller, string title) : base(view, controller, title)
        {
            // Any value other than "0", including null, selects the web page.
            if (!"0".Equals(Common.PageIsWebInfo.showSetForAboutUs.ispage))
            {
                uiConfigForWeb(Common.PageIsWebInfo.showSetForAboutUs.url);
                Controller.setMethodByJs = this.SetMethodByJs;
                Controller.getMethodByJs = this.GetMethodByJs;
            }
            else
            {
                uiConfig();
            }
            
        }

        public void uiConfig()
        {
            AboutUsPic = new MyImageView(Controller);
            // Square logo with side 7.5*INTERVAL, centred horizontally; with width 1080 and
            // INTERVAL 40 the side is 300, x is 390 and y is 80.
            AboutUsPic.SetFrame((float)(Common.ScreenWidth - CommonConst.INTERVAL * 7.5) / 2,
                    CommonConst.INTERVAL * 2,
                    (float)(CommonConst.INTERVAL * 7.5),
                    (float)(CommonConst.INTERVAL * 7.5));
            AboutUsPic.SetImageFromFile(Resource.Drawable.aboutus_logo);
            View.AddSubview(AboutUsPic);

            MyLabel UserLabel = new MyLabel(Controller);
            // Each label is placed one INTERVAL past GetRectPosition of the view above it.
            UserLabel.SetFrame(0, AboutUsPic.GetRectPosition() + CommonConst.INTERVAL , Common.ScreenWidth, CommonConst.INTERVAL);
            UserLabel.Text = LANG.getString("LANG_INFO_WELCOME");
            UserLabel.SetTextAlignment(GravityFlags.Center);
            View.AddSubview(UserLabel);

            MyLabel SubLabel = new MyLabel(Controller);
            SubLabel.SetFrame(0, UserLabel.GetRectPosition() + CommonConst.INTERVAL , Common.ScreenWidth, CommonConst.INTERVAL * 2);
            SubLabel.Text = "All Rights Reserved. Copyright (C) GALRERO.";
            SubLabel.SetTextAlignment(GravityFlags.Center);
            View.AddSubview(SubLabel);
        }
    }
}
