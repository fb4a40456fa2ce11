/*
 * Shows a map position as text only, on a pale green background: one label holds the centre
 * coordinates, and each marker adds one line of title, coordinates and subtitle.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 地図ビュー：中心の位置と目印を文字で表示する
    /// </summary>
    public class MyMKMapView : MyView
    {
        private BaseController Controller { get; set; }

        // 目印
        private List<MyLabel> AnnotationLabels = new List<MyLabel>();

        private MyLabel LblCenter { get; set; }

        public MyMKMapView(BaseController controller) : base(controller)
        {
            Controller = controller;
            SetBackgroundColor(Color.Rgb(230, 240, 230));

            LblCenter = new MyLabel(Controller);
            LblCenter.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL * 3, Common.ScreenWidth - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
            LblCenter.SetTextAlignment(GravityFlags.Center);
            AddSubview(LblCenter);

            // 呼出側は画面に追加しないので、ページの一番下に自分で置く
            if (Controller.View != null)
            {
                // Index 0 puts this view behind the page's existing children.
                Controller.View.AddView(this, 0);
            }
        }

        // 地図の中心を移動する
        public void SetLocationCoordinate2D(LocationEntity entity)
        {
            // F6 gives six decimals, for example 35.681236, 139.767125.
            LblCenter.SetText(string.Format("{0:F6}, {1:F6}", entity.latitude, entity.longitude));
        }

        // 目印を追加する
        public void AddAnnotation(BasicMapAnnotation annotation)
        {
            MyLabel lblPin = new MyLabel(Controller);
            // Markers stack below the centre label, two intervals apart: the first at 5 ×
            // INTERVAL, the second at 7 and the third at 9.
            lblPin.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL * (5 + 2 * AnnotationLabels.Count), Common.ScreenWidth - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
            lblPin.SetText(string.Format("{0} ({1:F6}, {2:F6}) {3}", annotation.Title, annotation.Latitude, annotation.Longitude, annotation.Subtitle));
            AnnotationLabels.Add(lblPin);
            AddSubview(lblPin);
        }

        // 目印をすべて消す
        public void RemoveAllAnnotations()
        {
            foreach (MyLabel lbl in AnnotationLabels)
            {
                RemoveView(lbl);
            }
            // Clearing the list resets the stacking, so the next marker starts again at 5 ×
            // INTERVAL.
            AnnotationLabels.Clear();
        }
    }
}
