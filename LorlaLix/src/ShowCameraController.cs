/*
 * Opens the camera as soon as the activity is created, reads a two-dimensional code from the
 * returned picture and opens the book detail for it. The photo comes back in OnActivityResult.
 * ShowDetailByPicture then decodes it on a worker thread and stores the code in YqrCode, and
 * PerformSegue("to_detail") calls PrepareForSegue, which copies YqrCode and ScreenMode into the
 * intent and then clears YqrCode. When the detail screen returns, its BackToInfo extra is kept and
 * this screen closes back to its parent.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;

namespace LorlaLix
{
    /// <summary>
    /// カメラで二次元コードを読み取り、その本の詳細を開く
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ShowCameraController : BaseController
    {
        /// <summary>
        /// Request code for the camera result; it is checked before Common.REQUEST_PARENT_CODE, so
        /// if the two were equal the camera branch would always win.
        /// </summary>
        private const int REQUEST_CAMERA = 2;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            FromPage = "to_camera";
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Main);
            // Registers PrepareForSegue so that segues started from this screen fill their intents
            // through it.
            SetBaseController(PrepareForSegue);
            TakePicture();
        }

        private void TakePicture()
        {
            // No output location is given, so the camera app returns only a small thumbnail bitmap
            // in the "data" extra, which is what OnActivityResult reads.
            StartActivityForResult(new Intent(MediaStore.ActionImageCapture), REQUEST_CAMERA);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == REQUEST_CAMERA)
            {
                if (resultCode != Result.Ok || data == null || data.Extras == null)
                {
                    // 撮影しないで戻った
                    ReturnToParent();
                    return;
                }
                // Passing TakePicture as the retry restarts the camera when no code could be read
                // from this picture.
                ShowDetailByPicture(this, (Bitmap)data.Extras.Get("data"), TakePicture);
            }
            else if (requestCode == Common.REQUEST_PARENT_CODE)
            {
                // 詳細から戻ったら開始画面へ
                if (data != null && data.HasExtra("BackToInfo"))
                {
                    BackToInfo = data.GetStringExtra("BackToInfo");
                }
                ReturnToParent();
            }
        }

        public void PrepareForSegue(string to, Intent intent)
        {
            if (string.Equals(to, "to_detail"))
            {
                intent.PutExtra("YqrCode", YqrCode);
                intent.PutExtra("ScreenMode", ScreenMode);
                // Cleared after being copied so a later segue does not carry a stale code.
                YqrCode = string.Empty;
            }
        }

        /// <summary>
        /// 画像の二次元コードを読み、本の詳細を開く。読めない時は知らせて retry でやり直す
        /// </summary>
        public static void ShowDetailByPicture(BaseController controller, Bitmap bitmap, System.Action retry)
        {
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(controller, controller.View);
            Task.Run(() =>
            {
                // Decoding runs off the UI thread; an empty or null result means no code was
                // found.
                string code = UIImageToByte.GrayScale(bitmap);
                // Views may only be touched on the UI thread, so the result is handled there.
                controller.RunOnUiThread(() =>
                {
                    indicatorView.StopAnimating();
                    if (!string.IsNullOrEmpty(code))
                    {
                        controller.YqrCode = code;
                        controller.PerformSegue("to_detail", controller);
                        return;
                    }
                    // OK runs retry, while Cancel closes back to the parent screen.
                    MessageBox.Show(controller,
                        LANG.getString("LANG_MSG_WARNING"),
                        LANG.getString("LANG_TITLE_DETAIL_NO_DATA"),
                        LANG.getString("LANG_BTN_SUBMIT"),
                        LANG.getString("LANG_MSG_BTN_CANCEL"),
                        new MessageBox.OkBtnHandler(info => retry()),
                        new MessageBox.CancelBtnHandler(controller.ReturnToParent));
                });
            });
        }
    }
}
