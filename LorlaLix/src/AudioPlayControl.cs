using System;

using Android.Media;

namespace LorlaLix
{
	/// <summary>
	/// Owns one MediaPlayer at a time. After AudioPlayerClose all callbacks are cleared, so this
	/// instance raises no further notifications.
	/// </summary>
	public class AudioPlayControl
	{
		public delegate void onComplete();
		onComplete AudioFinishCallback;
		onComplete AudioStartedCallback;
		onComplete AudioTimeUpdateCallback;

		MediaPlayer player;

		/// <summary>
		/// 当前是否为播放中.(播放中/暂停中)
		/// </summary>
		/// <value><c>true</c> if is playing; otherwise, <c>false</c>.</value>
		public bool IsPlaying{get;set;}
		/// <summary>
		/// 如果用户切换了页面和对象，强制结束了播放（或无法播放），则此字段为True
		/// </summary>
		/// <value><c>true</c> 为停止运行状态 <c>false</c> [正常]/[刚刚停止].</value>
		public bool IsStop{get;set;}
		/// <summary>
		/// 总时间
		/// </summary>
		/// <value>The total time.</value>
		public int TotalTime{get;set;}
		/// <summary>
		/// 当前播放时间
		/// </summary>
		/// <value>The current time.</value>
		public int CurrentTime{get;set;}
		/// <summary>
		/// 被用户拖动播放条的时间，进行的改变
		/// </summary>
		/// <value>The changed time.</value>
		public float ChangedTime{get;set;}
		/// <summary>
		/// Created once playback is prepared, it polls position every 100 ms. System.Timers.Timer
		/// raises Elapsed on a thread-pool thread, so the time-update callback runs off the UI
		/// thread.
		/// </summary>
		System.Timers.Timer playerTimer {get;set;}

		/// <summary>
		/// Initializes a new instance of the <see cref="LorlaLix.AudioPlayControl"/> class.
		/// </summary>
		/// <param name="finishCallback">Finish callback.</param>
		/// <param name="startedCallback">Started callback.</param>
		/// <param name="timeUpdateCallback">Time update callback.</param>
		public AudioPlayControl(
			onComplete finishCallback, 
			onComplete startedCallback, 
			onComplete timeUpdateCallback)
		{
			AudioStartedCallback = startedCallback;
			AudioFinishCallback = finishCallback;
			AudioTimeUpdateCallback = timeUpdateCallback;
		}
		/// <summary>
		/// 判断播放器是否OK.
		/// </summary>
		/// <returns><c>true</c>, if ready was ised, <c>false</c> otherwise.</returns>
		public bool IsReady()
		{
			bool ret = true;
			if (player == null)
			{
				ret = false;
			}
			return ret;
		}
		/// <summary>
		/// 播放音乐（有就切换了）.
		/// </summary>
		public void PlayOrPauseAudio()
		{
			// Chooses between pause and play by the IsPlaying flag, not by asking the player.
			if (IsPlaying)
			{
				PauseAudio();
			}
			else
			{
				PlayAudio();
			}
		}
		/// <summary>
		/// 暂停音楽を再生する.
		/// </summary>
		public void PauseAudio()
		{
			// 播放器不存在时不处理
			if (player == null)
			{
				return;
			}

			// 如果是播放状态
			if (IsPlaying)
			{
				player.Pause();
				IsPlaying = false;
			}
			// 如果定时器存在内容的话将播放的事件暂时冻结仅关闭一个系统的事件
			if (playerTimer != null)
			{
				playerTimer.Stop();
			}
		}
		/// <summary>
		/// 继续播放音乐（可以播放的状态）.
		/// </summary>
		public void PlayAudio()
		{
			// 播放器不存在时不处理
			if (player == null)
			{
				return;
			}

			if (IsPlaying == false)
			{
				player.Start();
				IsPlaying = true;
			}
			// 如果定时器存在，重新启动
			if (playerTimer != null)
			{
				playerTimer.Start();
			}
		}
		/// <summary>
		/// 关闭播放器.
		/// </summary>
		public void AudioPlayerClose()
		{
			// 释放播放器
			if (player != null)
			{
				if (player.IsPlaying)
				{
					player.Stop();
				}
				player.Release();
				player = null;
			}
			// 关闭定时器
			if (playerTimer != null)
			{
				playerTimer.Stop();
				playerTimer.Close();
				playerTimer = null;
			}
			IsStop = true;
			// Callback
			if (AudioFinishCallback != null)
			{
				// Raised before the callbacks are cleared, so the listener hears about the close
				// once from here.
				AudioFinishCallback();
			}

			AudioStartedCallback = null;
			AudioFinishCallback = null;
			AudioTimeUpdateCallback = null;

		}
		/// <summary>
		/// ユーザの操作による現在の時間の変更を処理.
		/// </summary>
		/// <param name="newTime">New time.</param>
		public void ChangeTimeByUser(float newTime)
		{
			// newTime is on a 0 to 1000 scale of the whole track, and TotalTime is in
			// milliseconds. For example, 250 × 200000 / 1000 gives 50000 ms.
			var playerTime = newTime * TotalTime / 1000f;

			CurrentTime = (int)playerTime;

			// TimeSeek
			if (player != null)
			{
				player.SeekTo((int)playerTime);
			}

			if (AudioTimeUpdateCallback != null)
				AudioTimeUpdateCallback();
		}
		/// <summary>
		/// 指定されたURIのメディアファイルの再生開始(URL可以).
		/// </summary>
		/// <param name="audioURL">Audio UR.</param>
		public void StartPlayback(string audioURL)
		{
			try
			{
				if (player != null)
				{
					//处于播放状态
					if (player.IsPlaying)
					{
						player.Stop();
					}
					player.Release();
					player = null;
				}

				if (playerTimer != null)
				{
					playerTimer.Stop();
					playerTimer.Close();
					playerTimer = null;
				}

				// This is always true after the release above, so every call builds a fresh player
				// and the event handlers never pile up.
				if (player == null)
				{
					player = new MediaPlayer();
				}

				IsStop = false;
				player.SetAudioStreamType(Android.Media.Stream.Music);
				player.SetDataSource(audioURL);
				player.Prepared += (sender, e) =>
				{
					TotalTime = player.Duration;
					CurrentTime = player.CurrentPosition;

					if(AudioTimeUpdateCallback  != null)
						AudioTimeUpdateCallback ();
					// Callback 
					if (AudioStartedCallback != null)
					{
						AudioStartedCallback();
					}

					if (playerTimer == null)
					{
						playerTimer = new System.Timers.Timer();
						playerTimer.Interval = 100;
						playerTimer.Elapsed += PlayerTimer_Elapsed;
					}
					playerTimer.Start();
				};
				player.Completion += (sender, e) =>
				{
					IsPlaying = false;
					// Callback
					if (AudioFinishCallback != null)
					{
						AudioFinishCallback();
					}
					playerTimer.Stop();
				};
				// Prepare blocks the calling thread until the source is ready, which for a URL
				// includes network time.
				player.Prepare(); // 缓存工作
				player.Start();	  // 开始再生
				IsPlaying = true;
			}
			catch (Exception ex)
			{
				// On any failure the player is released, IsStop is set and the finish callback
				// reports a forced end.
				Console.Out.WriteLine(ex.StackTrace);
				// 无法播放时，释放播放器并作为强制结束通知
				if (player != null)
				{
					player.Release();
					player = null;
				}
				IsStop = true;
				if (AudioFinishCallback != null)
					AudioFinishCallback();
			}
		}

		/// <summary>
		/// Timer Control which in charge of refresh UI controller.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void PlayerTimer_Elapsed (object sender, System.Timers.ElapsedEventArgs e)
		{
			// Copied to a local because AudioPlayerClose on another thread can null the field
			// between the check and its use.
			MediaPlayer current = player;
			if (current == null)
				return;
			TotalTime = current.Duration;
			CurrentTime = current.CurrentPosition;
			if(AudioTimeUpdateCallback != null)
				AudioTimeUpdateCallback();
		}
	}
}
