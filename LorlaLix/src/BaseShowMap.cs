/*
 * Builds a screen inside the given RelativeLayout: an optional grey title strip, a white content
 * view below it (full screen when there is no title), a home button at top left, and a scroll view
 * inside the content view. Derived classes build on the protected View, Controller and ScrollView,
 * and the home button sends the controller to the "to_start" page.
 */
using System;

using Android.Graphics;
using Android.Views;
using Android.Widget;

using CommonTool;

namespace LorlaLix {
   public class BaseShowMap {
      protected MyView View = null; // ビュー
      protected BaseController Controller = null; // 表示に使うコントローラー
      protected MyScrollView ScrollView = null;
      private MyLabel LabelTitle = null;
         
      /// <summary>
      /// コンストラクター
      /// </summary>
      /// <param name="view"></param>
      /// <param name="controller"></param>
      /// <param name="titleText"></param>
      protected BaseShowMap(RelativeLayout view, BaseController controller, string titleText) {
         Controller = controller;
         View = new MyView(controller);
         // Home button side length; with ScreenWidth 720 it is 45.
         var size = Common.ScreenWidth / 16f;

         // LabelTitle exists only when a non-empty title is given, so SetTitleText needs that
         // case.
         if(!string.IsNullOrEmpty(titleText)) {
            LabelTitle = new MyLabel(controller);
            LabelTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
            // The title strip is ScreenWidth/9 tall; with width 720 it is 80, so the content view
            // starts at y 80.
            LabelTitle.SetFrame(CommonConst.INTERVAL, 0, Common.ScreenWidth - 2f*CommonConst.INTERVAL,
               Common.ScreenWidth / 9f);
            LabelTitle.SetTextAlignment(GravityFlags.Center);
            LabelTitle.SetTextFontSize((CommonConst.INTERVAL * 18f) / 20f);
            LabelTitle.Text = titleText;
            view.AddView(LabelTitle);

            // ビューを配置
            View.SetFrame(0, Common.ScreenWidth / 9f, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 9f);
         }
         else {
            // ビューを配置
            View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
         }

         View.SetBackgroundColor(Color.White);
         view.AddView(View);

         // 終了ボタンを表示
         MyButton btnReturn = new MyButton(Controller);
         btnReturn.SetBackgroundImage(Resource.Drawable.HomeMark);
         // Centres the button in a ScreenWidth/10 strip: (72 - 45) / 2 = 13.5, cast to 13.
         btnReturn.SetFrame(CommonConst.INTERVAL, (int)((Common.ScreenWidth / 10f - size) / 2), (int)size, (int)size);
         btnReturn.Click += btnReturn_Click;
         view.AddView(btnReturn);
         
         // スクロールビューを配置
         ScrollView = new MyScrollView(Controller, View);
         // Height leaves a ScreenWidth/4 margin below the scroll view.
         ScrollView.SetFrame(0, 0, Common.ScreenWidth, 
            Common.ScreenHeight - Common.ScreenWidth / 4f);

         View.AddSubview(ScrollView);
      }

      /// <summary>
      /// リターンボタン処理
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnReturn_Click(object sender, EventArgs e) {
         Controller.PerformSegue("to_start", Controller);
      }

      // タイトルを変えたいとき
      public void SetTitleText(string titleText) {
         LabelTitle.Text = titleText;
      }

      // 右の方を閉じる時
      public void close() {
         // Clears everything added to View, including the scroll view.
         View.RemoveAllViews();
      }
   }
}
