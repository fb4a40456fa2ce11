/*
 * A touch-drawing view for handwritten answers. Strokes are painted into an off-screen bitmap
 * rather than kept as paths, and OnDraw copies that bitmap to the screen. SetFrame must run first
 * because it creates the bitmap; until then touches are tracked but DrawLine draws nothing. Each
 * finger movement adds one straight segment from the previous point, so a stroke is a chain of
 * short lines.
 */
using System;
using Android.Graphics;
using Android.Views;

namespace LorlaLix
{
    /// <summary>
    /// 指で書くキャンバス（手書きの回答用）。線はimageに描く
    /// </summary>
    public class FingerPaintCanvasView : View
    {
        // 書いている線の最後の点（書いていなければnull）
        private PointF LastPoint;
        private Paint StrokePaint = new Paint();

        public Color StrokeColor { get; set; } = Color.Red;
        public float StrokeWidth { get; set; } = 2;

        // 書いた結果の画像
        public Bitmap image { get; private set; }

        public FingerPaintCanvasView(BaseController controller) : base(controller)
        {
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            StrokePaint.SetStyle(Paint.Style.Stroke);
            StrokePaint.StrokeCap = Paint.Cap.Round;
            // 指の動きを受けるビュー
            this.Clickable = true;
        }

        public void SetFrame(float left, float top, float width, float height)
        {
            if (left > 0)
            {
                this.Left = (int)left;
            }
            if (top > 0)
            {
                this.Top = (int)top;
            }
            this.LayoutParameters.Width = (int)width;
            this.LayoutParameters.Height = (int)height;
            // Each call replaces the bitmap, so anything already drawn is lost. Sizes below 1 are
            // raised to 1 because a bitmap needs positive dimensions.
            image = Bitmap.CreateBitmap(Math.Max(1, (int)width), Math.Max(1, (int)height), Bitmap.Config.Argb8888);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            PointF point = new PointF(e.GetX(), e.GetY());
            // Down only records the start point. Move and Up each draw a segment from it, and Up
            // also clears it to end the stroke. Any other action returns false, leaving the event
            // unhandled and skipping the redraw.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // 一筆開始
                    LastPoint = point;
                    break;
                case MotionEventActions.Move:
                    if (LastPoint != null)
                    {
                        DrawLine(LastPoint, point);
                        LastPoint = point;
                    }
                    break;
                case MotionEventActions.Up:
                    if (LastPoint != null)
                    {
                        DrawLine(LastPoint, point);
                        LastPoint = null;
                    }
                    break;
                default:
                    return false;
            }
            Invalidate();
            return true;
        }

        // imageに線を描く
        private void DrawLine(PointF from, PointF to)
        {
            if (image == null)
            {
                return;
            }
            // Colour and width are read for every segment, so changing them mid-stroke affects
            // only the segments drawn after the change.
            StrokePaint.Color = StrokeColor;
            StrokePaint.StrokeWidth = StrokeWidth;
            Canvas canvas = new Canvas(image);
            canvas.DrawLine(from.X, from.Y, to.X, to.Y, StrokePaint);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (image != null)
            {
                canvas.DrawBitmap(image, 0, 0, null);
            }
        }
    }
}
