/*
 * Defines a Xamarin.Forms video element and the contract its platform renderer uses to report
 * back. Bindable properties for source, position and transport controls are read by the renderer,
 * which writes playback status and duration through IVideoPlayerController. The renderer listens
 * to PlayRequested, PauseRequested and StopRequested, and polls through UpdateStatus: adding the
 * first handler starts a 500 ms timer that raises it until no handler remains. Position flows both
 * ways, set by callers to seek and refreshed by the renderer on each tick.
 */
using System;
using Xamarin.Forms;

namespace DSBForForm
{
    /// <summary>
    /// 再生状態
    /// </summary>
    public enum VideoStatus
    {
        /// <summary>
        /// NotReady is the enum's zero value, so a default-constructed status is NotReady; the
        /// renderer reports it until the video is prepared.
        /// </summary>
        NotReady,
        Playing,
        Paused
    }

    /// <summary>
    /// レンダラーが再生の長さと状態を戻す
    /// </summary>
    public interface IVideoPlayerController
    {
        /// <summary>
        /// Written by the renderer on every UpdateStatus tick; the element itself does not change
        /// it.
        /// </summary>
        VideoStatus Status { get; set; }

        /// <summary>
        /// Filled in from the native player once the video is prepared, and stays zero before that.
        /// </summary>
        TimeSpan Duration { get; set; }
    }

    /// <summary>
    /// 動画プレーヤー（Android では VideoPlayerRenderer が VideoView で再生する）
    /// </summary>
    public class VideoPlayer : View, IVideoPlayerController
    {
        /// <summary>
        /// Defaults to true, so a new player shows native transport controls unless turned off.
        /// </summary>
        public static readonly BindableProperty AreTransportControlsEnabledProperty =
            BindableProperty.Create(nameof(AreTransportControlsEnabled), typeof(bool), typeof(VideoPlayer), true);

        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);

        /// <summary>
        /// Also works as a seek request: the renderer seeks only when this differs from the native
        /// position by more than one second.
        /// </summary>
        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(TimeSpan), typeof(VideoPlayer), TimeSpan.Zero);

        private EventHandler updateStatus;

        // 状態と再生位置を取りに来てもらう（レンダラーが受けている間、定期的に起こす）
        public event EventHandler UpdateStatus
        {
            add
            {
                // The timer starts only for the first subscriber, and later subscribers share it.
                // The callback returns false once updateStatus is null, so removing every handler
                // ends the timer, and a later add starts a new one.
                if (updateStatus == null)
                {
                    Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                    {
                        updateStatus?.Invoke(this, EventArgs.Empty);
                        return updateStatus != null;
                    });
                }
                updateStatus += value;
            }
            remove
            {
                updateStatus -= value;
            }
        }

        // VideoPlayerRenderer が受ける
        public event EventHandler PlayRequested;
        public event EventHandler PauseRequested;
        public event EventHandler StopRequested;

        public bool AreTransportControlsEnabled
        {
            get { return (bool)GetValue(AreTransportControlsEnabledProperty); }
            set { SetValue(AreTransportControlsEnabledProperty, value); }
        }

        public VideoSource Source
        {
            get { return (VideoSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Plain property, not bindable: the renderer reads it only when a source is set, so
        /// changing it afterwards neither starts nor stops playback.
        /// </summary>
        public bool AutoPlay { get; set; } = true;

        public TimeSpan Position
        {
            get { return (TimeSpan)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public VideoStatus Status { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
