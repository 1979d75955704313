/*
 * A control of the UIVideoPlayer it sits under. The player sets IsEnabled and IsVisible from its
 * controller's events; CanBeVisible hides the control for good (the skip of the ending). A click
 * on the item's Button plays, pauses, resumes or stops the player, mutes and unmutes it, or
 * toggles full screen; Skip and Volume have their own classes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVideoBaseItem : MonoBehaviour
{
	public enum ItemType
	{
		Play,
		Pause,
		Resume,
		Stop,
		Skip,
		Mute,
		Volume,
		Fullscreen
	}

	[SerializeField] ItemType type;

	protected UIVideoPlayer videoPlayer;

	bool isEnabled = true;
	bool isVisible = true;
	bool canBeVisible = true;
	float unmutedVolume = 1f;

	public ItemType Type { get { return this.type; } }

	public bool IsEnabled
	{
		get { return this.isEnabled; }
		set
		{
			this.isEnabled = value;
			Selectable selectable = GetComponent<Selectable>();
			if (selectable) selectable.interactable = value;
		}
	}

	public bool IsVisible
	{
		set
		{
			this.isVisible = value;
			gameObject.SetActive(this.isVisible && this.canBeVisible);
		}
	}

	public bool CanBeVisible
	{
		get { return this.canBeVisible; }
		set
		{
			this.canBeVisible = value;
			gameObject.SetActive(this.isVisible && this.canBeVisible);
		}
	}

	protected virtual void Awake()
	{
		this.videoPlayer = GetComponentInParent<UIVideoPlayer>();

		Button button = GetComponent<Button>();
		if (button) button.onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		switch (this.type)
		{
			case ItemType.Play:
				this.videoPlayer.Play();
				break;
			case ItemType.Pause:
				this.videoPlayer.Pause();
				break;
			case ItemType.Resume:
				this.videoPlayer.Resume();
				break;
			case ItemType.Stop:
				this.videoPlayer.Stop();
				break;
			case ItemType.Mute:
				if (this.videoPlayer.Volume > 0)
				{
					this.unmutedVolume = this.videoPlayer.Volume;
					this.videoPlayer.Volume = 0;
				}
				else
				{
					this.videoPlayer.Volume = this.unmutedVolume;
				}
				break;
			case ItemType.Fullscreen:
				Screen.fullScreen = !Screen.fullScreen;
				break;
		}
	}
}
