/*
 * Landscape activity that shows a Xamarin.Forms video page for the URL carried in ObjectData,
 * publishing itself through Current. When an image-pick result comes back it completes
 * PickImageTaskCompletionSource with the returned data string, or with null when the pick did not
 * succeed.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;



namespace LorlaLix {
    [Activity(Theme = "@android:style/Theme.Material", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Landscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class ShowVideoController : FormController {

        public System.Threading.Tasks.TaskCompletionSource<String> PickImageTaskCompletionSource { set; get; }
        public String VideoURL { set; get; }

        /// <summary>
        /// Set in OnCreate, so it always refers to the most recently created instance.
        /// </summary>
        public static ShowVideoController Current { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState) {

            FromPage = "to_trans";

            Current = this;

            base.OnCreate(savedInstanceState);

            // Forms must be initialised after the activity is created and before SetPage shows a
            // Forms page.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            this.SetBaseController(null);

            // ObjectData has to hold the video URL before the activity starts.
            VideoURL = ObjectData.ToString();

            DSBForForm.VideoPlayPage view = new DSBForForm.VideoPlayPage();
            view.VideoURL = VideoURL;
            Common.VideoURL = VideoURL;
            SetPage(view);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);


            // PickImageTaskCompletionSource has to be set before the pick starts, since both
            // outcomes complete it.
            if (requestCode == FormController.PickImageId) {
                if (resultCode == Result.Ok && data != null) {
                    PickImageTaskCompletionSource.SetResult(data.DataString);
                } else {
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }
        }
    }
}
