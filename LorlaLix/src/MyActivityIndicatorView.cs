/*
 * A transparent overlay with a centred indeterminate ProgressBar that attaches itself to the given
 * view as soon as it is constructed, and that StopAnimating hides and detaches. Attachment goes by
 * the target's type: MyScrollView, then MyView, else a cast to ViewGroup, which throws for any
 * other view.
 */
using System;
using Android.Views;
using Android.Widget;

namespace LorlaLix
{
    /// <summary>
    /// 読込中の表示（ページの上にProgressBarを重ねる）。作ると開始、StopAnimaで終了して外す
    /// </summary>
    public class MyActivityIndicatorView : MyView
    {
        private ProgressBar Indicator { get; set; }

        private bool IsAnimating;

        public MyActivityIndicatorView(BaseController controller, View view) : base(controller)
        {
            float width = Common.ScreenWidth;
            float height = Common.ScreenHeight;
            // The view's own layout size is used only when both dimensions are positive.
            // WrapContent and MatchParent are negative, so those fall back to the screen size.
            if (view.LayoutParameters != null && view.LayoutParameters.Width > 0 && view.LayoutParameters.Height > 0)
            {
                width = view.LayoutParameters.Width;
                height = view.LayoutParameters.Height;
            }
            this.SetFrame(0, 0, width, height);
            this.ClearBackgroundColor();

            // 中央にくるくる
            float size = CommonTool.CommonConst.INTERVAL * 2;
            Indicator = new ProgressBar(controller);
            Indicator.Indeterminate = true;
            Indicator.LayoutParameters = new ViewGroup.LayoutParams((int)size, (int)size);
            // Centring example: a width of 1000 and a spinner size of 80 give Left = (1000 − 80) /
            // 2 = 460.
            Indicator.Left = (int)((width - size) / 2);
            Indicator.Top = (int)((height - size) / 2);
            this.AddSubview(Indicator);

            // 開始動画
            if (view is MyScrollView)
            {
                ((MyScrollView)view).AddSubview(this);
            }
            else if (view is MyView)
            {
                ((MyView)view).AddSubview(this);
            }
            else
            {
                ((ViewGroup)view).AddView(this);
            }
            IsAnimating = true;
        }

        // 動画を取り消す（二回目は何もしない）
        public void StopAnimating()
        {
            // The flag makes a second call do nothing. Removal from the parent happens only when
            // the parent is a ViewGroup.
            if (!IsAnimating)
            {
                return;
            }
            IsAnimating = false;
            Indicator.Visibility = ViewStates.Gone;
            this.Visibility = ViewStates.Gone;
            if (this.Parent is ViewGroup)
            {
                ((ViewGroup)this.Parent).RemoveView(this);
            }
        }
    }
}
