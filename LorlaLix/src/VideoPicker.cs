/*
 * Opens the system chooser for any video type from ShowVideoController.Current, using
 * FormController.PickImageId as the request code, and returns the task of a new
 * TaskCompletionSource stored on that controller; the task finishes when that source is given a
 * result.
 */
using System.Threading.Tasks;
using Android.Content;
using DSBForForm;
using Android.App;

namespace LorlaLix
{
	public class VideoPicker : IVideoPicker
	{
		public VideoPicker()
		{
		}

        public Task<string> GetVideoFileAsync()
        {
            var imageIntent = new Intent(Intent.ActionGetContent);
            imageIntent.SetType("video/*");

            var ViewController = ShowVideoController.Current;
            Activity activity = ViewController;
            // Needs a current ShowVideoController, since the chooser is started from it.
            activity.StartActivityForResult(
                Intent.CreateChooser(imageIntent, "Select Video"), FormController.PickImageId);

            // Each call replaces the controller's completion source, so only the latest request's
            // task can be completed through it.
            ViewController.PickImageTaskCompletionSource = new TaskCompletionSource<string>();
            return ViewController.PickImageTaskCompletionSource.Task;
        }
	}
}
