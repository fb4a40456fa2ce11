/*
 * Renders the shared VideoPlayer element on Android with a VideoView centered in a RelativeLayout.
 * When an element is attached, the renderer applies transport controls and source, then subscribes
 * to the element's status polling and its play, pause and stop requests; it unsubscribes from the
 * old element and again in Dispose. Property changes are pushed down to the VideoView, and each
 * UpdateStatus tick pushes status and position back up, with isPrepared deciding whether status is
 * reported as NotReady. Duration is written once the VideoView raises Prepared.
 */
using System;
using System.ComponentModel;
using DSBForForm;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using RelativeLayout = Android.Widget.RelativeLayout;
using Android.Content;

[assembly: ExportRenderer(typeof(VideoPlayer), typeof(LorlaLix.VideoPlayerRenderer))]
namespace LorlaLix
{
	public class VideoPlayerRenderer : ViewRenderer<VideoPlayer, RelativeLayout>
	{
		private VideoView videoView;
		private MediaController mediaController;
		/// <summary>
		/// Reset to false whenever a source is set and set to true by Prepared, so status reads
		/// NotReady between loading a new source and its preparation.
		/// </summary>
		private bool isPrepared;

		public VideoPlayerRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<VideoPlayer> args)
		{
			base.OnElementChanged(args);

			if (args.NewElement != null)
			{
				// The native views are built once; a later element change reuses the same
				// VideoView.
				if (Control == null)
				{
					videoView = new VideoView(Context);
					RelativeLayout rl = new RelativeLayout(this.Context);
					rl.AddView(videoView);
					RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
					// Match-parent size plus centering make the video view fill the layout.
					lp.AddRule(LayoutRules.CenterInParent);
					videoView.LayoutParameters = lp;
					videoView.Prepared += OnVideoViewPrepared;
					SetNativeControl(rl);
				}
				SetAreTransportControlsEnabled();
				SetSource();
				// If this is the element's first UpdateStatus handler, subscribing starts its
				// polling timer.
				args.NewElement.UpdateStatus += OnUpdateStatus;
				args.NewElement.PlayRequested += OnPlayRequested;
				args.NewElement.PauseRequested += OnPauseRequested;
				args.NewElement.StopRequested += OnStopRequested;
			}

			if (args.OldElement != null)
			{
				// Unsubscribing from the old element lets its polling timer stop once no handlers
				// remain.
				args.OldElement.UpdateStatus -= OnUpdateStatus;
				args.OldElement.PlayRequested -= OnPlayRequested;
				args.OldElement.PauseRequested -= OnPauseRequested;
				args.OldElement.StopRequested -= OnStopRequested;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Both checks cover disposal before OnElementChanged has built the native views.
			if (Control != null && videoView != null)
			{
				videoView.Prepared -= OnVideoViewPrepared;
			}

			if (Element != null)
			{
				Element.UpdateStatus -= OnUpdateStatus;
				Element.PlayRequested -= OnPlayRequested;
				Element.PauseRequested -= OnPauseRequested;
				Element.StopRequested -= OnStopRequested;
			}

			base.Dispose(disposing);
		}

		private void OnVideoViewPrepared(object sender, EventArgs args)
		{
			// Marks the video ready and records its length: a VideoView duration of 90500 ms
			// becomes a Duration of 1 min 30.5 s.
			isPrepared = true;
			((IVideoPlayerController)Element).Duration = TimeSpan.FromMilliseconds(videoView.Duration);
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			base.OnElementPropertyChanged(sender, args);

			if (args.PropertyName == VideoPlayer.AreTransportControlsEnabledProperty.PropertyName)
			{
				SetAreTransportControlsEnabled();
			}
			else if (args.PropertyName == VideoPlayer.SourceProperty.PropertyName)
			{
				SetSource();
			}
			else if (args.PropertyName == VideoPlayer.PositionProperty.PropertyName)
			{
				// The one-second window prevents feedback: OnUpdateStatus writes the native
				// position into Position every 500 ms, which raises this handler, and only a
				// larger outside change seeks. Native 10200 ms against a Position of 10.5 s differ
				// by 300 ms, so no seek; a Position of 30 s seeks to 30000.
				if (Math.Abs(videoView.CurrentPosition - Element.Position.TotalMilliseconds) > 1000)
				{
					videoView.SeekTo((int)Element.Position.TotalMilliseconds);
				}
			}
		}

		private void SetAreTransportControlsEnabled()
		{
			if (Element.AreTransportControlsEnabled)
			{
				// A new MediaController is built on each enable and replaces any earlier one.
				mediaController = new MediaController(Context);
				mediaController.SetMediaPlayer(videoView);
				videoView.SetMediaController(mediaController);
			}
			else
			{
				// Detaches the controls from the view before the controller lets go of the player.
				videoView.SetMediaController(null);

				if (mediaController != null)
				{
					mediaController.SetMediaPlayer(null);
					mediaController = null;
				}
			}
		}

		private void SetSource()
		{
			isPrepared = false;
			bool hasSetSource = false;

			if (Element.Source is UriVideoSource)
			{
                // For a URI source the address is read from Common.VideoURL, not from the source
                // object; a blank value sets nothing, so the previous video stays and autoplay is
                // skipped.
                var uri = Common.VideoURL;
				if (!string.IsNullOrWhiteSpace(uri))
				{
					videoView.SetVideoURI(Android.Net.Uri.Parse(uri));
					hasSetSource = true;
				}
			}
			else if (Element.Source is FileVideoSource)
			{
				string filename = (Element.Source as FileVideoSource).File;
				if (!string.IsNullOrWhiteSpace(filename))
				{
					videoView.SetVideoPath(filename);
					hasSetSource = true;
				}
			}
			else if (Element.Source is ResourceVideoSource)
			{
				string package = Context.PackageName;
				string path = (Element.Source as ResourceVideoSource).Path;
				if (!string.IsNullOrWhiteSpace(path))
				{
					string filename = System.IO.Path.GetFileNameWithoutExtension(path).ToLowerInvariant();
					string uri = "android.resource://" + package + "/" + "raw" + "/" + filename;
					videoView.SetVideoURI(Android.Net.Uri.Parse(uri));
					hasSetSource = true;
				}
			}

			// AutoPlay is read only here, after a usable source has been set.
			if (hasSetSource && Element.AutoPlay)
			{
				videoView.Start();
			}
		}

		private void OnUpdateStatus(object sender, EventArgs args)
		{
			// new VideoStatus() is NotReady, the enum's zero value, reported until Prepared has
			// fired.
			VideoStatus status = new VideoStatus();
			if (isPrepared)
			{
				status = videoView.IsPlaying ? VideoStatus.Playing : VideoStatus.Paused;
			}
			((IVideoPlayerController)Element).Status = status;

			// The native position is converted from milliseconds, e.g. 4250 becomes 4.25 s.
			TimeSpan position = TimeSpan.FromMilliseconds(videoView.CurrentPosition);
			((IElementController)Element).SetValueFromRenderer(VideoPlayer.PositionProperty, position);
		}

		private void OnPlayRequested(object sender, EventArgs args)
		{
			videoView.Start();
		}

		private void OnPauseRequested(object sender, EventArgs args)
		{
			videoView.Pause();
		}

		private void OnStopRequested(object sender, EventArgs args)
		{
			// StopPlayback releases the underlying player, unlike Pause, which keeps it.
			videoView.StopPlayback();
		}
	}
}
