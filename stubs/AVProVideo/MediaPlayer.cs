// Stand-in for RenderHeads.Media.AVProVideo.MediaPlayer (AVPro Video is not on this machine): opens an MP4
// clip file, reads its duration and size from the header, and plays it by advancing its time on each
// Update with the frame's time, raising its events as the clip becomes ready, starts, ends, closes or fails.
using System;
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo {
	public class MediaPlayer : MonoBehaviour {
		public enum FileLocation {
			AbsolutePathOrURL,
			RelativeToStreamingAssetsFolder
		}

		public string m_VideoPath;
		public bool m_Loop;
		public float m_Volume = 1f;
		[SerializeField]
		private MediaPlayerEvent m_events;

		private Playback playback;

		public MediaPlayerEvent Events {
			get {
				if (m_events == null) m_events = new MediaPlayerEvent();
				return m_events;
			}
		}

		public IMediaControl Control {
			get { return PlaybackState; }
		}

		public IMediaInfo Info {
			get { return PlaybackState; }
		}

		private Playback PlaybackState {
			get {
				if (playback == null) playback = new Playback(this);
				return playback;
			}
		}

		// Opens the clip (closing the one before) and plays it once ready when autoPlay; a file that
		// cannot be read or has no MP4 movie header fails with ErrorCode.LoadFailed.
		public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true) {
			CloseVideo();
			m_VideoPath = path;
			if (string.IsNullOrEmpty(path)) return false;
			return PlaybackState.Open(ResolvePath(location, path), autoPlay);
		}

		public void CloseVideo() {
			if (playback != null && playback.Close()) {
				Events.Invoke(this, MediaPlayerEvent.EventType.Closing, ErrorCode.None);
			}
		}

		private static string ResolvePath(FileLocation location, string path) {
			switch (location) {
				case FileLocation.RelativeToStreamingAssetsFolder:
					return Path.Combine(Application.streamingAssetsPath, path);
				default:
					if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return new Uri(path).LocalPath;
					return path;
			}
		}

		private void Update() {
			PlaybackState.Update(Time.deltaTime);
		}

		private void OnDestroy() {
			CloseVideo();
		}

		// The opened clip and its play state.
		private sealed class Playback : IMediaControl, IMediaInfo {
			private readonly MediaPlayer player;
			private bool opened;
			private Mp4Header header;
			private ErrorCode error = ErrorCode.None;
			private bool errorPending;
			private bool ready;
			private bool playRequested;
			private bool startedPending;
			private bool playing;
			private bool finished;
			private bool seeking;
			private double timeMs;

			internal Playback(MediaPlayer player) {
				this.player = player;
			}

			internal bool Open(string file, bool autoPlay) {
				opened = true;
				playRequested = autoPlay;
				try {
					header = Mp4Header.Read(file);
				} catch (Exception e) {
					header = null;
					error = ErrorCode.LoadFailed;
					errorPending = true;
					Debug.LogError("[MediaPlayer] Cannot open " + file + ": " + e.Message);
					return false;
				}
				return true;
			}

			// Forgets the clip; true when one was open.
			internal bool Close() {
				bool was = opened;
				opened = false;
				header = null;
				error = ErrorCode.None;
				errorPending = ready = playRequested = startedPending = playing = finished = seeking = false;
				timeMs = 0;
				return was;
			}

			internal void Update(float deltaTime) {
				if (errorPending) {
					errorPending = false;
					Raise(MediaPlayerEvent.EventType.Error, error);
					return;
				}
				if (header == null) return;
				seeking = false;
				if (!ready) {
					ready = true;
					Raise(MediaPlayerEvent.EventType.MetaDataReady, ErrorCode.None);
					Raise(MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
					if (playRequested) Play();
					if (header.HasVideo) Raise(MediaPlayerEvent.EventType.FirstFrameReady, ErrorCode.None);
				}
				if (!playing) return;
				if (startedPending) {
					// The first playing frame shows the current time; time runs from the next one.
					startedPending = false;
					Raise(MediaPlayerEvent.EventType.Started, ErrorCode.None);
					return;
				}
				timeMs += deltaTime * 1000.0;
				if (timeMs >= header.DurationMs) {
					if (player.m_Loop && header.DurationMs > 0) {
						timeMs %= header.DurationMs;
					} else {
						timeMs = header.DurationMs;
						playing = false;
						finished = true;
						Raise(MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
					}
				}
			}

			private void Raise(MediaPlayerEvent.EventType type, ErrorCode code) {
				player.Events.Invoke(player, type, code);
			}

			public void Play() {
				if (!opened || header == null) return;
				if (!ready) {
					playRequested = true;
					return;
				}
				if (playing) return;
				if (finished) {
					timeMs = 0;
					finished = false;
				}
				playing = true;
				startedPending = true;
			}

			public void Pause() {
				playRequested = false;
				if (!playing) return;
				playing = false;
				startedPending = false;
			}

			public void Stop() {
				playRequested = playing = startedPending = false;
			}

			public void Rewind() {
				Seek(0f);
			}

			public void Seek(float timeMs) {
				if (header == null) return;
				this.timeMs = Math.Max(0.0, Math.Min(timeMs, header.DurationMs));
				finished = false;
				seeking = true;
			}

			public float GetCurrentTimeMs() {
				return (float)timeMs;
			}

			public bool IsPlaying() {
				return playing;
			}

			public bool IsSeeking() {
				return seeking;
			}

			// Waiting for an opened clip to become ready before it can play.
			public bool IsBuffering() {
				return playRequested && header != null && !ready;
			}

			public bool IsLooping() {
				return player.m_Loop;
			}

			public void SetLooping(bool looping) {
				player.m_Loop = looping;
			}

			public void SetVolume(float volume) {
				player.m_Volume = Math.Max(0f, Math.Min(1f, volume));
			}

			public float GetVolume() {
				return player.m_Volume;
			}

			public float GetDurationMs() {
				return header != null ? (float)header.DurationMs : 0f;
			}

			public int GetVideoWidth() {
				return header != null ? header.Width : 0;
			}

			public int GetVideoHeight() {
				return header != null ? header.Height : 0;
			}
		}
	}
}
