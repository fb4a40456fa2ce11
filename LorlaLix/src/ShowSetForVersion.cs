/*
 * Shows version information, either as a configured web page with JavaScript bridge callbacks or
 * as native labels under the app icon. The native labels show the current version, the
 * latest-version status and a fixed recommendation line. After layout, the newest Android version
 * is fetched on a worker thread and compared with the running one. The status then reads as
 * current, or it shows the newer version with an update button that opens the store page for this
 * package.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using  FileSystem;
using CommonTool;
using  Newtonsoft.Json;

namespace LorlaLix
{
	/// <summary>
	///配置バージョンインフォメーション
	/// </summary>
	public class ShowSetForVersion : BaseShowSet
	{
		private MyImageView VersionPic;
		private MyLabel VersionNow;
		private MyLabel VersionNew;
		/// <summary>
		/// バージョン情報の表示
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="title"></param>
		public ShowSetForVersion(RelativeLayout view, BaseController controller, string title) : base(view, controller, title)
		{
			if (!"0".Equals(Common.PageIsWebInfo.showSetForVersion.ispage))
			{
				uiConfigForWeb(Common.PageIsWebInfo.showSetForVersion.url);
				Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);
				Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);
				return;
			}

			uiConfig();
			initForWebService();
		}

		private void uiConfig()
		{
			VersionPic = new MyImageView(Controller);
			// The icon is centred horizontally: x = (ScreenWidth - 6 INTERVAL) / 2.
			VersionPic.SetFrame((Common.ScreenWidth - CommonConst.INTERVAL * 6) / 2, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 6, CommonConst.INTERVAL * 6);
			VersionPic.SetImageFromFile(Resource.Drawable.Icon);
			View.AddSubview(VersionPic);

			VersionNow = new MyLabel(Controller);
			// Each label's y comes from the previous view's GetRectPosition plus one INTERVAL, so
			// the views must be created in this order.
			VersionNow.SetFrame(0, VersionPic.GetRectPosition() + CommonConst.INTERVAL, Common.ScreenWidth, CommonConst.INTERVAL);
			VersionNow.Text = LANG.getString("LANG_INFO_VARSION");
			VersionNow.SetTextAlignment(GravityFlags.Center);
			View.AddSubview(VersionNow);
            VersionNew = new MyLabel(Controller);
            VersionNew.SetFrame(0, VersionNow.GetRectPosition() + CommonConst.INTERVAL, Common.ScreenWidth, CommonConst.INTERVAL);
            VersionNew.SetTextAlignment(GravityFlags.Center);
			View.AddSubview(VersionNew);

			MyLabel versionSuisen = new MyLabel(Controller);
			versionSuisen.SetFrame(0, VersionNew.GetRectPosition() + CommonConst.INTERVAL, Common.ScreenWidth, CommonConst.INTERVAL);
			versionSuisen.Text = LANG.getString("LANG_INFO_VARSION_SUSEN");
			versionSuisen.SetTextAlignment(GravityFlags.Center);
			View.AddSubview(versionSuisen);
		}

		public void initForWebService()
        {
            string nowVersion = Common.Version;
            
			// Replaces the placeholder text set in uiConfig with the label followed by the running
			// version.
			VersionNow.Text = LANG.getString("LANG_INFO_VARSION") + nowVersion;

			// The version lookup runs on a worker thread; when it returns an empty string, the
			// status label stays blank.
			Task.Run(delegate () {
				string versionInfo = WebSetService.getNewVersionForAndroid(Controller);
				if (!string.IsNullOrEmpty(versionInfo))
				{
					Controller.RunOnUiThread(delegate {
						// System.Version compares each part as a number, so "1.2.10" is newer than
						// "1.2.9"; a string it cannot parse throws inside this callback.
						if (new Version(versionInfo).CompareTo(new Version(nowVersion)) <= 0)
						{
							VersionNew.Text = LANG.getString("LANG_SET_NOW_VERSION");
						}
						else
						{
							VersionNew.Text = string.Format(LANG.getString("LANG_SET_NEW_VERSION"), versionInfo);
							MyButton versionUpbtn = new MyButton(Controller);
							versionUpbtn.SetFrame(View.LayoutParameters.Width / 3, VersionNew.GetRectPosition() + 3 * CommonConst.INTERVAL, View.LayoutParameters.Width * 2 / 5, (int)(2 * CommonConst.INTERVAL));
							versionUpbtn.SetBackgroundColor(Color.Red);

							versionUpbtn.SetBorderInfo(0f, Color.Red, CommonConst.INTERVAL * 5 / 20f);
							versionUpbtn.SetTitle(LANG.getString("LANG_SET_VERSION_UPDATE"));
							versionUpbtn.SetTitleColor(Color.White);
							versionUpbtn.SetTitleFont(CommonConst.INTERVAL * 13/20, true);
							View.AddSubview(versionUpbtn);

							versionUpbtn.Click += delegate (object sender, EventArgs e) {
								Intent intent = new Intent("android.intent.action.VIEW");
								// The store address is the link prefix followed by this app's
								// package name.
								intent.SetData(Android.Net.Uri.Parse(CommonFileNameConst.LINK_ANDROID_SHOP + Controller.PackageName));
								Controller.StartActivity(intent);
							};
						}
					});
				}
			});
		}
	}
}
