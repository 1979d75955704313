/*
 * The video back end over the controller's AVPro MediaPlayer. Load opens the clip; the player's
 * events mark it initialized (first meta data), loaded (ready to play), completed (finished
 * playing) or failed (error). Times are in seconds here and in milliseconds in the player.
 * Coroutines run on the controller.
 */
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections;
using UnityEngine;

public class VideoLoaderAVPro : IVideoLoaderImpl {
	public event Action<IVideoLoaderImpl> OnInitialized;
	public event Action<IVideoLoaderImpl> OnCompleted;

	private bool isInitialized;
	private bool isLoaded;
	private string error;

	public VideoLoaderAVPro(VideoLoaderController controller) {
		Controller = controller;
		MediaPlayer.Events.AddListener(OnMediaPlayerEvent);
	}

	public VideoLoaderController Controller { get; set; }

	private MediaPlayer MediaPlayer {
		get { return Controller.MediaPlayer; }
	}

	public bool IsInitialized {
		get { return isInitialized; }
	}

	public bool IsLoaded {
		get { return isLoaded; }
	}

	public bool IsPlaying {
		get { return MediaPlayer.Control.IsPlaying(); }
	}

	public bool Loop {
		get { return MediaPlayer.Control.IsLooping(); }
		set { MediaPlayer.Control.SetLooping(value); }
	}

	public string Error {
		get { return error; }
	}

	public int Width {
		get { return MediaPlayer.Info.GetVideoWidth(); }
	}

	public int Height {
		get { return MediaPlayer.Info.GetVideoHeight(); }
	}

	public float Volume {
		get { return MediaPlayer.Control.GetVolume(); }
		set { MediaPlayer.Control.SetVolume(value); }
	}

	public float Time {
		get { return MediaPlayer.Control.GetCurrentTimeMs() / 1000f; }
	}

	public float Duration {
		get { return MediaPlayer.Info.GetDurationMs() / 1000f; }
	}

	/// <summary>
	/// Opens the clip at BasePath/Path, relative to the streaming assets or as given; it does not
	/// start playing.
	/// </summary>
	public void Load(VideoData.LocationType location, VideoData data) {
		isLoaded = false;
		error = null;
		MediaPlayer.FileLocation fileLocation = location == VideoData.LocationType.RelativeToStreamingAssetsFolder ?
			MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder : MediaPlayer.FileLocation.AbsolutePathOrURL;
		MediaPlayer.OpenVideoFromFile(fileLocation, System.IO.Path.Combine(data.BasePath, data.Path), false);
	}

	public void Play() {
		MediaPlayer.Control.Play();
	}

	public void Pause() {
		MediaPlayer.Control.Pause();
	}

	public void Resume() {
		MediaPlayer.Control.Play();
	}

	public void Seek(float seconds) {
		MediaPlayer.Control.Seek(seconds * 1000f);
	}

	/// <summary>
	/// Stops and goes back to the start.
	/// </summary>
	public void Stop() {
		MediaPlayer.Control.Stop();
		MediaPlayer.Control.Rewind();
	}

	/// <summary>
	/// Closes the clip; the back end can load another.
	/// </summary>
	public void Dispose() {
		isLoaded = false;
		error = null;
		MediaPlayer.CloseVideo();
	}

	public Coroutine StartCoroutine(string methodName, object value) {
		return Controller.StartCoroutine(methodName, value);
	}

	public Coroutine StartCoroutine(string methodName) {
		return Controller.StartCoroutine(methodName);
	}

	public Coroutine StartCoroutine(IEnumerator routine) {
		return Controller.StartCoroutine(routine);
	}

	public void StopCoroutine(string methodName) {
		Controller.StopCoroutine(methodName);
	}

	public void StopCoroutine(Coroutine routine) {
		Controller.StopCoroutine(routine);
	}

	private void OnMediaPlayerEvent(MediaPlayer sender, MediaPlayerEvent.EventType type, ErrorCode code) {
		switch (type) {
			case MediaPlayerEvent.EventType.MetaDataReady:
				if (!isInitialized) {
					isInitialized = true;
					if (OnInitialized != null) OnInitialized(this);
				}
				break;
			case MediaPlayerEvent.EventType.ReadyToPlay:
				isLoaded = true;
				break;
			case MediaPlayerEvent.EventType.FinishedPlaying:
				if (OnCompleted != null) OnCompleted(this);
				break;
			case MediaPlayerEvent.EventType.Error:
				error = code.ToString();
				break;
		}
	}
}
