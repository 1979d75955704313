/*
 * Drives an on-screen video player UI from the events of the VideoLoaderController on the same
 * GameObject. Awake subscribes a handler to each controller event and collects every
 * UIVideoBaseItem child, including inactive ones. Each handler then sets the enabled and visible
 * state of the play, pause, resume, stop, skip, mute, volume and fullscreen items, looked up by
 * ItemType. Progress events update the time and duration labels and stretch the progress bar, and
 * cuepoint markers are drawn from a pool when playback starts. The public actions only forward to
 * the controller, so the UI changes only when the controller raises the matching event back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;


/// <summary>
/// Unified video player.
/// </summary>
[RequireComponent(typeof(PooleableBehaviour))]
[RequireComponent(typeof(VideoLoaderController))]
public partial class UIVideoPlayer : MonoBehaviour
{
	/// <summary>
	/// Serialized identifier, exposed read-only through Id; defaults to 1.
	/// </summary>
	[SerializeField] int id = 1;

	VideoLoaderController videoController; // Video controller

	/// <summary>
	/// Filled once in Awake, including inactive children, and searched by GetItem on every state
	/// change.
	/// </summary>
	private List<UIVideoBaseItem> items; // Items

	[SerializeField] GameObject loadingIndicator; // UI - Loading indicator

	[SerializeField] Text timeLabel; // UI - Time label
	[SerializeField] Text durationLabel; // UI - Duration label
	[SerializeField] RectTransform progressRectContainer; // UI - Progress RectTransform container
	[SerializeField] RectTransform progressRect; // UI - Progress RectTransform
	/// <summary>
	/// The PooleableBehaviour required on this GameObject; it is cleared and refilled each time a
	/// video starts.
	/// </summary>
	PooleableBehaviour cuepointsPool; // UI - Cuepoints pool

	/// <summary>
	/// Set only in Start, so OnEnable can tell a first activation from a later re-enable.
	/// </summary>
	bool initialized; // Flags

	#region Properties
	// Sub-components
	public VideoLoaderController VideoController { get { return this.videoController; } }

	public int Id { get { return this.id; } }

	// API shortcuts
	public float Volume
	{
		// Both accessors forward to the controller, which is assigned in Awake, so this property
		// works only after Awake has run.
		get { return this.videoController.Volume; }
		set { this.videoController.Volume = value; }
	}
	#endregion 

	#region Behaviour implementation
	/// <summary>
	/// Handlers are attached here rather than in Start so that no controller event raised before
	/// Start is missed.
	/// </summary>
	void Awake()
	{
		// Video controller
		this.videoController = GetComponent<VideoLoaderController>();
		this.videoController.OnVideoLoadStarted += OnVideoLoadStarted;
		this.videoController.OnVideoLoading += OnVideoLoading;
		this.videoController.OnVideoLoaded += OnVideoLoaded;
		this.videoController.OnVideoStarted += OnVideoStarted;
		this.videoController.OnVideoProgress += OnVideoProgress;
		this.videoController.OnVideoPaused += OnVideoPaused;
		this.videoController.OnVideoResumed += OnVideoResumed;
		this.videoController.OnVideoStopped += OnVideoStopped;
		this.videoController.OnVideoSeeked += OnVideoSeeked;
		this.videoController.OnVideoEnded += OnVideoEnded;
		this.videoController.OnVideoBufferingStarted += OnVideoBufferingStarted;
		this.videoController.OnVideoBufferingEnded += OnVideoBufferingEnded;

		// Get items
		this.items = new List<UIVideoBaseItem>(GetComponentsInChildren<UIVideoBaseItem>(true));

		// Get cuepoints pool
		this.cuepointsPool = GetComponent<PooleableBehaviour>();
	}

	void OnVideoBufferingStarted(VideoLoaderController sender)
	{
		// The activeSelf checks skip SetActive calls when the indicator is already in the wanted
		// state.
		if (!this.loadingIndicator.activeSelf) this.loadingIndicator.SetActive(true);
	}

	void OnVideoBufferingEnded(VideoLoaderController sender)
	{
		if (this.loadingIndicator.activeSelf) this.loadingIndicator.SetActive(false);
	}

	void OnEnable()
	{
		// Unity calls OnEnable before Start on first activation, so returning here lets Start run
		// Init once; later re-enables run Init directly.
		if (!this.initialized) return;

		Init();
	}

	void Start()
	{
		this.initialized = true;

		Init();
	}
	#endregion 

	#region VideoController listeners
	void OnVideoLoadStarted(VideoLoaderController sender)
	{
		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsEnabled = false;
		// While loading, Play and Stop are shown but disabled, Skip, Mute and Volume are disabled,
		// and only Fullscreen stays usable.
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Skip).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Mute).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Volume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Fullscreen).IsEnabled = true;

		// Reset
		this.progressRect.SetAnchorMaxX(0f);
		// Only the elapsed time is reset; the duration label keeps its last value until the next
		// progress event.
		this.timeLabel.text = 0.SecondsToMMSS();
	}

	void OnVideoLoading(VideoLoaderController sender)
	{
	}

	void OnVideoLoaded(VideoLoaderController sender)
	{
		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsVisible = true;

		// Volume
		this.videoController.Volume = this.GetItem<UIVideoVolume>(UIVideoBaseItem.ItemType.Volume).Value;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Mute).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Volume).IsEnabled = true;
	}

	/// <summary>
	/// Cuepoints are built here rather than on load, using the Duration the controller reports once
	/// playback has begun.
	/// </summary>
	void OnVideoStarted(VideoLoaderController sender)
	{
		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Skip).IsEnabled = true;

		// Load cuepoints
		LoadCuepoints(this.videoController.VideoData);
		
		// Prevent mobile sleep
		NeverSleep = true;
	}

	void OnVideoProgress(VideoLoaderController sender)
	{
		this.timeLabel.text = sender.Time.SecondsToMMSS();
		this.durationLabel.text = sender.Duration.SecondsToMMSS();
		// The bar's right anchor is the played fraction: for example, Time 30 and Duration 120
		// give 0.25, so the bar spans a quarter of its container.
		this.progressRect.SetAnchorMaxX(sender.Time / sender.Duration);
	}

	void OnVideoPaused(VideoLoaderController sender)
	{
		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = true;
		// Skip is disabled while paused. Play and Stop are left unchanged, so Stop stays enabled.
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Skip).IsEnabled = false;

		// Allow mobile sleep
		NeverSleep = false;
	}

	void OnVideoResumed(VideoLoaderController sender)
	{
		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = false;
		// Mirrors OnVideoPaused, restoring Pause and Skip and hiding Resume.
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Skip).IsEnabled = true;

		// Prevent mobile sleep
		NeverSleep = true;
	}

	/// <summary>
	/// Resets the time label and progress bar but keeps the duration label and the cuepoint
	/// markers.
	/// </summary>
	void OnVideoStopped(VideoLoaderController sender)
	{
		// Update label
		this.timeLabel.text = 0.SecondsToMMSS();

		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Skip).IsEnabled = false;

		// Reset
		this.progressRect.SetAnchorMaxX(0f);

		// Allow mobile sleep
		NeverSleep = false;
	}

	void OnVideoSeeked(VideoLoaderController sender)
	{
	}

	/// <summary>
	/// Same item states as a stop, but the time label and progress bar stay at their final
	/// position.
	/// </summary>
	void OnVideoEnded(VideoLoaderController sender)
	{
		// Update main items
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsEnabled = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Play).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Pause).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Resume).IsVisible = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsEnabled = false;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Stop).IsVisible = true;
		GetItem<UIVideoBaseItem>(UIVideoBaseItem.ItemType.Skip).IsEnabled = false;

		// Allow mobile sleep
		NeverSleep = false;
	}
	#endregion

	#region Actions
	/// <summary>
	/// These only forward; the buttons change state when the controller answers with its events.
	/// </summary>
	public void Play()
	{
		this.videoController.Play();
	}

	public void Pause()
	{
		this.videoController.Pause();
	}

	public void Resume()
	{
		this.videoController.Resume();
	}

	public void Stop()
	{
		this.videoController.Stop();
	}
	#endregion 

	/// <summary>
	/// Returns the first item whose runtime type is T and whose Type matches, or null if there is
	/// none. The handlers dereference the result directly, so each ItemType they use needs a
	/// matching child item.
	/// </summary>
	T GetItem<T>(UIVideoBaseItem.ItemType type) where T : UIVideoBaseItem
	{
		foreach (T item in this.items.OfType<T>())
			if (item.Type == type) return item;

		return null;
	}

	#region  Player visibility API
	public bool GetVisibility(UIVideoBaseItem.ItemType type)
	{
		// Reads CanBeVisible, which is a separate flag from the IsVisible the handlers set.
		return GetItem<UIVideoBaseItem>(type).CanBeVisible;
	}

	public void SetVisibility(UIVideoBaseItem.ItemType type, bool visible)
	{
		GetItem<UIVideoBaseItem>(type).CanBeVisible = visible;
	}
	#endregion 

	private void LoadCuepoints(VideoData videoData)
	{
		// Clear
		this.cuepointsPool.Clear();

		// Add cuepoints
		foreach (VideoCuepointData cuepoint in videoData.Cuepoints)
		{
			// Places each marker at its share of the duration: for example, a cuepoint at 45 s in
			// a 180 s video gives 0.25. Setting both min and max x collapses the marker's anchors
			// to that point, and the zero anchoredPosition places it right on it.
			float offsetX = cuepoint.Time / videoController.Duration;
			RectTransform rectTransform = this.cuepointsPool.Get<RectTransform>();
			rectTransform.anchoredPosition = Vector2.zero;
			rectTransform.SetAnchorMinX(offsetX);
			rectTransform.SetAnchorMaxX(offsetX);
		}
	}

	/// <summary>
	/// Write-only. True keeps the screen from dimming during playback, and false hands the timeout
	/// back to the device's own setting.
	/// </summary>
	private bool NeverSleep
	{
		set
		{
			Screen.sleepTimeout = value ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
		}
	}
}
