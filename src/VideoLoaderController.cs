/*
 * Wraps an AVPro MediaPlayer behind a VideoLoaderAVPro back end created in Awake, forwards its
 * state and raises an event for each playback action. Load runs DoLoad, which keeps a reset clone
 * of the clip data and polls each frame until the back end reports loaded or an error. Play starts
 * WaitVideo. Each frame, WaitVideo fires cue points and progress until back-end completion or End
 * sets hasEnded; then it stops and raises OnVideoEnded.
 */
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MediaPlayer))]
public class VideoLoaderController : MonoBehaviour, IDisposable, IVideoLoader {
    public event StatusHandler OnLoaderInitialized;
    public event StatusHandler OnVideoLoadStarted;
    public event StatusHandler OnVideoLoadError;
    public event StatusHandler OnVideoLoading;
    public event StatusHandler OnVideoLoaded;
    public event StatusHandler OnVideoStarted;
    public event StatusHandler OnVideoProgress;
    public event StatusHandler OnVideoPaused;
    public event StatusHandler OnVideoResumed;
    public event StatusHandler OnVideoStopped;
    public event StatusHandler OnVideoSeeked;
    public event StatusHandler OnVideoBufferingStarted;
    public event StatusHandler OnVideoBufferingEnded;
    public event StatusHandler OnVideoEnded;
    public event CuePointHandler OnVideoCuePoint;
    public delegate void StatusHandler(VideoLoaderController sender);
    public delegate void CuePointHandler(VideoLoaderController sender, VideoCuepointData cuePoint);

    /// <summary>
    /// Created in Awake, and every forwarding member reads it, so none of them may be used before
    /// Awake has run.
    /// </summary>
    private IVideoLoaderImpl videoLoader;
    private AudioSource audioSource;
    private MediaPlayer mediaPlayer;
    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private DisplayUGUI display;
    [SerializeField]
    private RawImage rawImage;
    /// <summary>
    /// Keeps Play, called again after Pause, from starting a second WaitVideo. It is cleared when a
    /// load finishes and in Stop, so the next Play starts a new watcher.
    /// </summary>
    private bool wasPlaying;
    /// <summary>
    /// Set by back-end completion or End and polled by WaitVideo. Stop, Load and Dispose clear it,
    /// so a later Play does not end at once.
    /// </summary>
    private bool hasEnded;

    private VideoData videoData;

    public AudioSource AudioSource {
        get {
            // Looked up lazily; without an AudioSource on the object this stays null and the audio
            // methods throw.
            if (audioSource == null) {
                audioSource = GetComponent<AudioSource>();
            }
            return audioSource;
        }
    }
    public AudioClip AudioClip {
        set {
            AudioSource.clip = value;
        }
    }
    public MediaPlayer MediaPlayer {
        get {
            return mediaPlayer;
        }
    }
    public RectTransform Container {
        get {
            return container;
        }
    }
    public bool KeepAspectRatio {
        set {
            display._keepAspectRatio = value;
        }
    }
    public Material Material {
        set {
            rawImage.material = value;
        }
    }
    public Texture Texture {
        set {
            rawImage.texture = value;
        }
    }
    public bool IsInitialized {
        get {
            return videoLoader.IsInitialized;
        }
    }
    public bool IsLoaded {
        get {
            return videoLoader.IsLoaded;
        }
    }
    public bool IsPlaying {
        get {
            return videoLoader.IsPlaying;
        }
    }
    public bool Loop {
        get {
            return videoLoader.Loop;
        }
        set {
            videoLoader.Loop = value;
        }
    }
    public string Error {
        get {
            return videoLoader.Error;
        }
    }
    public int Width {
        get {
            return videoLoader.Width;
        }
    }
    public int Height {
        get {
            return videoLoader.Height;
        }
    }
    public float Volume {
        get {
            return videoLoader.Volume;
        }
        set {
            videoLoader.Volume = value;
        }
    }
    public float Time {
        get {
            return videoLoader.Time;
        }
    }
    public float Duration {
        get {
            return videoLoader.Duration;
        }
    }
    public VideoData VideoData {
        get {
            return videoData;
        }
    }

    protected virtual void Awake() {
        mediaPlayer = GetComponent<MediaPlayer>();
        videoLoader = new VideoLoaderAVPro(this);
        display.gameObject.SetActive(true);
        rawImage.gameObject.SetActive(false);

        // Passes back-end initialization on with this controller as sender; UIVideoVolume applies
        // its held volume here.
        videoLoader.OnInitialized += (IVideoLoaderImpl sender) => {
            if (OnLoaderInitialized != null) {
                OnLoaderInitialized(this);
            }
        };
        // Completion only sets the flag; WaitVideo sees it on its next frame and does the stopping
        // and end events.
        videoLoader.OnCompleted += (IVideoLoaderImpl sender) => {
            hasEnded = true;
        };
    }
    /// <summary>
    /// Runs every frame and always raises one of the two events, not only on a change, so listeners
    /// get BufferingEnded again and again during normal playback; seeking counts as buffering.
    /// </summary>
    protected virtual void Update() {
        if (MediaPlayer.Control.IsSeeking() ||
            mediaPlayer.Control.IsBuffering()) {
            if (OnVideoBufferingStarted != null) {
                OnVideoBufferingStarted(this);
            }
        } else {
            if (OnVideoBufferingEnded != null) {
                OnVideoBufferingEnded(this);
            }
        }
    }

    public void Load(VideoData.LocationType location, VideoData videoData) {
        // Cancels any unfinished DoLoad and also a running WaitVideo, since both are coroutines on
        // this component; an end the cancelled watcher did not see yet is dropped with it.
        StopAllCoroutines();
        hasEnded = false;
        StartCoroutine(DoLoad(location, videoData));
    }

    private IEnumerator DoLoad(VideoData.LocationType location, VideoData videoData) {
        // The stored clone has every cue re-armed, so cue state is per load and the caller's cue
        // flags never change.
        this.videoData = videoData.Clone();
        this.videoData.Reset();
        if (OnVideoLoadStarted != null)
            OnVideoLoadStarted(this);
        // Fills a {0} placeholder with the extension, so intro.{0} becomes intro.mp4. This writes
        // to the clone, not the caller's object, and any other brace in the path makes
        // string.Format throw.
        this.videoData.Path = string.Format(videoData.Path, "mp4");
        videoLoader.Load(location, this.videoData);
        // An error ends the load there, so OnVideoLoaded does not follow OnVideoLoadError.
        while (!videoLoader.IsLoaded) {
            if (!string.IsNullOrEmpty(videoLoader.Error)) {
                Debug.LogError("[VideoPlayer] Load error: " + videoLoader.Error);
                Debug.LogError("[VideoPlayer] Video path: " + this.videoData.Path);
                if (OnVideoLoadError != null) {
                    OnVideoLoadError(this);
                }
                yield break;
            }
            if (OnVideoLoading != null)
                OnVideoLoading(this);
            yield return null;
        }
        wasPlaying = false;
        if (OnVideoLoaded != null)
            OnVideoLoaded(this);
    }
    public void Dispose() {
        hasEnded = false;
        videoLoader.Dispose();
    }

    public void Play() {
        if (!wasPlaying) {
            wasPlaying = true;
            // Started by name, so renaming WaitVideo breaks end and cue reporting without a
            // compile error.
            StartCoroutine("WaitVideo");
        }
        videoLoader.Play();
        if (OnVideoStarted != null)
            OnVideoStarted(this);
    }
    public void Pause() {
        videoLoader.Pause();
        if (OnVideoPaused != null)
            OnVideoPaused(this);
    }
    public void Resume() {
        videoLoader.Resume();
        if (OnVideoResumed != null)
            OnVideoResumed(this);
    }
    public void Stop() {
        StopCoroutine("WaitVideo");
        wasPlaying = false;
        hasEnded = false;
        videoLoader.Stop();
        if (OnVideoStopped != null)
            OnVideoStopped(this);
    }
    public void Seek(float seconds) {
        // Re-arms cues at or after the target. Example: with cues at 5 and 15 both reached,
        // seeking to 10 lets 15 fire again while 5 stays spent. Seeking from 0 to 20 leaves both
        // unreached, so both fire on the next playing frame. A Load must come first, since
        // videoData is null until then.
        videoData.Reset(seconds);
        videoLoader.Seek(seconds);
        if (OnVideoSeeked != null)
            OnVideoSeeked(this);
    }
    public void End() {
        // Only sets the flag; the stop and OnVideoEnded come on WaitVideo's next frame, so this
        // does nothing if Play never started it.
        hasEnded = true;
    }

    /// <summary>
    /// Paused frames fire neither cues nor progress. All cues passed within one frame fire
    /// together, in list order.
    /// </summary>
    public IEnumerator WaitVideo() {
        while (!hasEnded) {
            yield return null;
            if (IsPlaying) {
                foreach (VideoCuepointData cuepoint in videoData.Cuepoints) {
                    if (!cuepoint.Reached && Time >= cuepoint.Time) {
                        cuepoint.Reached = true;
                        if (OnVideoCuePoint != null) {
                            OnVideoCuePoint(this, cuepoint);
                        }
                    }
                }
                if (OnVideoProgress != null)
                    OnVideoProgress(this);
            }
        }
        // Stop clears both flags and raises OnVideoStopped, so listeners get it just before
        // OnVideoEnded.
        Stop();
        if (OnVideoEnded != null)
            OnVideoEnded(this);
    }

    /// <summary>
    /// Audio methods drive the AudioSource on its own, apart from video playback.
    /// </summary>
    public void PlayAudio() {
        AudioSource.Play();
    }
    public void PauseAudio() {
        AudioSource.Pause();
    }
    public void StopAudio() {
        AudioSource.Stop();
    }
}
