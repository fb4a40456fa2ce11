/*
 * Portrait activity for the map screen that prepares location access and then builds
 * ShowMapForMapLocation on View. Creation asks for fine-location permission, records location as
 * allowed in Common and saves it, and starts a LocationManager once. Destruction closes the map
 * before the base teardown.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;

namespace LorlaLix {
   [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]

   public class ShowMapController : BaseController {
      private ShowMapForMapLocation MapLocation { get; set; }

      protected override void OnCreate(Bundle savedInstanceState) {
         FromPage = "to_map"; // 戻り先のページ名

         // 位置情報の権限を、開いた時にチェックする
         var checkPermissionACCESSFINELOCATION = ContextCompat.CheckSelfPermission(
            this, Manifest.Permission.AccessFineLocation);

         if(checkPermissionACCESSFINELOCATION != Android.Content.PM.Permission.Granted) {
            // The request is asynchronous, so OnCreate goes on without waiting for the user's
            // answer.
            ActivityCompat.RequestPermissions(this, new string[] { Manifest.Permission.AccessFineLocation
            }, 100);
         }

         base.OnCreate(savedInstanceState);

         // Set our view from the "main" layout resource
         SetContentView(Resource.Layout.Main);

         SetBaseController(null);

         // 強制的に位置情報サービスを許可
         if(Common.IsAllowLocation == false) {
            Common.IsAllowLocation = true;
            // Saves the forced setting to the user JSON file so later reads of the stored value
            // agree with it.
            FileSystem.FileSystemForUserInfo.WriteJsonForAllowLocation(CommonFileNameConst.JSON_PATH_USER, Common.IsAllowLocation);
         }

         // Kept in Common, so later openings reuse the running manager instead of starting
         // another.
         if(Common.LocManager == null) {
            Common.LocManager = new LocationManager(this);
            Common.LocManager.StartLocationUpdates();
         }

         // ビューの生成
         MapLocation = new ShowMapForMapLocation(View, this);
      }

      /// <summary>
      /// グーグルからのマップを閉じる
      /// </summary>
      protected override void OnDestroy() {
         // Depends on OnCreate having finished and set MapLocation.
         MapLocation.MapClose();
         base.OnDestroy();
      }

   }
}
