/*
 * Opens the gallery picker on creation. For the chosen image it either returns a resized avatar to
 * the caller or reads a two-dimensional code from it. Code reading and the "to_detail" segue go
 * through ShowCameraController.ShowDetailByPicture with PickPicture as the retry, and
 * PrepareForSegue passes only YqrCode on. When the detail screen returns, its BackToInfo extra is
 * kept and this screen closes.
 */
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace LorlaLix
{
    /// <summary>
    /// アルバムから画像を選ぶ。二次元コードを読んで本の詳細を開く。
    /// ScreenMode「15」（個人の頭像）の時は画像を ForBackBitmap で呼び出し元へ戻す
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class StartOpenFolderController : BaseController
    {
        private const int REQUEST_PICK = 3;

        /// <summary>
        /// 選んだ頭像（呼び出し元が読んだら null にする）
        /// </summary>
        public static Bitmap ForBackBitmap { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            FromPage = "to_open_folder";
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Main);
            SetBaseController(PrepareForSegue);
            PickPicture();
        }

        private void PickPicture()
        {
            Intent intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            StartActivityForResult(intent, REQUEST_PICK);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == REQUEST_PICK)
            {
                if (resultCode != Result.Ok || data == null || data.Data == null)
                {
                    // 選ばないで戻った
                    ReturnToParent();
                    return;
                }
                Bitmap bitmap;
                // The stream is disposed once decoded, so the avatar path below opens a second
                // stream for resizing.
                using (Stream stream = ContentResolver.OpenInputStream(data.Data))
                {
                    bitmap = BitmapFactory.DecodeStream(stream);
                }

                if (CommonTool.CommonConst.START_FOR_SEL_AVATAR.Equals(ScreenMode) && bitmap != null)
                {
                    // 頭像は正方形に切り取り、縮めて戻す
                    using (Stream stream = ContentResolver.OpenInputStream(data.Data))
                    {
                        // The decoded size is passed with the fresh stream. The first bitmap is
                        // recycled once the resized one exists, and the result is left in
                        // ForBackBitmap for the caller.
                        ForBackBitmap = UIImageToByte.LoadAndResizeBitmap(stream, bitmap.Width, bitmap.Height);
                    }
                    bitmap.Recycle();
                    ReturnToParent();
                    return;
                }
                // Outside avatar mode the image is read for a code, and if none is found the user
                // may pick another image.
                ShowCameraController.ShowDetailByPicture(this, bitmap, PickPicture);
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
                // Cleared after copying so a later segue carries no stale code.
                YqrCode = string.Empty;
            }
        }
    }
}
