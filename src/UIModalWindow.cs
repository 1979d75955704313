/*
 * A single shared modal dialog that shows a question with one of three button layouts: cancel
 * only, yes and no, or yes, no and cancel. Each layout overload shows the window, rewires the
 * visible buttons so a click hides the window and then runs the given callback, and hides the icon
 * area. The Sprite and Texture overloads reuse those layouts and then turn the icon area back on
 * with an Image or a RawImage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIAnimatedWindow))]
public class UIModalWindow : Singleton<UIModalWindow> {
	UIAnimatedWindow window;
	[SerializeField]
	Transform imagesContainer;
	[SerializeField]
	Image image;
	[SerializeField]
	RawImage rawImage;
	[SerializeField]
	Text question;
	[SerializeField]
	Button yesButton;
	/// <summary>
	/// These label references are cached in Awake from each button's children; the YesText, NoText
	/// and CancelText setters write through them, so they work only after Awake has run.
	/// </summary>
	Text yesButtonText;
	[SerializeField]
	Button noButton;
	Text noButtonText;
	[SerializeField]
	Button cancelButton;
	Text cancelButtonText;

	public UIAnimatedWindow Window {
		get {
			return window;
		}
	}

	public string YesText {
		set {
			yesButtonText.text = value;
		}
	}

	public string NoText {
		set {
			noButtonText.text = value;
		}
	}

	public string CancelText {
		set {
			cancelButtonText.text = value;
		}
	}

	protected override void Awake () {
		base.Awake();
		window = GetComponent<UIAnimatedWindow>();
		yesButtonText = yesButton.GetComponentInChildren<Text>();
		noButtonText = noButton.GetComponentInChildren<Text>();
		cancelButtonText = cancelButton.GetComponentInChildren<Text>();
	}

	/// <summary>
	/// In the cancel-only layout, the yes and no buttons are hidden, but any listeners left on them
	/// from earlier calls stay attached.
	/// </summary>
	public void Show (string question, Action cancelEvent) {
		Show();
		this.question.text = question;
		// RemoveAllListeners drops the runtime listeners from earlier Show calls, so a click runs
		// only this call's callback. Hide is added first, so the window is hidden before the
		// callback runs. A null callback fails only when the button is clicked, not here.
		cancelButton.onClick.RemoveAllListeners();
		cancelButton.onClick.AddListener(Hide);
		cancelButton.onClick.AddListener(() => {
			cancelEvent();
		});
		imagesContainer.gameObject.SetActive(false);
		yesButton.gameObject.SetActive(false);
		noButton.gameObject.SetActive(false);
		cancelButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Same wiring for the yes and no buttons; the cancel button is hidden and keeps whatever
	/// listeners it had.
	/// </summary>
	public void Show (string question, Action yesEvent, Action noEvent) {
		Show();
		this.question.text = question;
		yesButton.onClick.RemoveAllListeners();
		yesButton.onClick.AddListener(Hide);
		yesButton.onClick.AddListener(() => {
			yesEvent();
		});
		noButton.onClick.RemoveAllListeners();
		noButton.onClick.AddListener(Hide);
		noButton.onClick.AddListener(() => {
			noEvent();
		});
		imagesContainer.gameObject.SetActive(false);
		yesButton.gameObject.SetActive(true);
		noButton.gameObject.SetActive(true);
		cancelButton.gameObject.SetActive(false);
	}

	public void Show (string question, Action yesEvent, Action noEvent, Action cancelEvent) {
		Show();
		this.question.text = question;
		yesButton.onClick.RemoveAllListeners();
		yesButton.onClick.AddListener(Hide);
		yesButton.onClick.AddListener(() => {
			yesEvent();
		});
		noButton.onClick.RemoveAllListeners();
		noButton.onClick.AddListener(Hide);
		noButton.onClick.AddListener(() => {
			noEvent();
		});
		cancelButton.onClick.RemoveAllListeners();
		cancelButton.onClick.AddListener(Hide);
		cancelButton.onClick.AddListener(() => {
			cancelEvent();
		});
		imagesContainer.gameObject.SetActive(false);
		yesButton.gameObject.SetActive(true);
		noButton.gameObject.SetActive(true);
		cancelButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// The text overload runs first because it deactivates imagesContainer; SetIcon then
	/// reactivates it, so swapping these two calls would hide the icon.
	/// </summary>
	public void Show (string question, Sprite sprite, Action cancelEvent) {
		Show(question, cancelEvent);
		SetIcon(sprite);
	}

	public void Show (string question, Sprite sprite, Action yesEvent, Action noEvent) {
		Show(question, yesEvent ,noEvent);
		SetIcon(sprite);
	}

	public void Show (string question, Sprite sprite, Action yesEvent, Action noEvent, Action cancelEvent) {
		Show(question, yesEvent, noEvent, cancelEvent);
		SetIcon(sprite);
	}

	public void Show (string question, Texture texture, Action cancelEvent) {
		Show(question, cancelEvent);
		SetIcon(texture);
	}

	public void Show (string question, Texture texture, Action yesEvent, Action noEvent) {
		Show(question, yesEvent ,noEvent);
		SetIcon(texture);
	}

	public void Show (string question, Texture texture, Action yesEvent, Action noEvent, Action cancelEvent) {
		Show(question, yesEvent, noEvent, cancelEvent);
		SetIcon(texture);
	}

	/// <summary>
	/// Shows the Image and hides the RawImage; the Texture overload does the reverse, so only one
	/// icon child is active at a time.
	/// </summary>
	void SetIcon (Sprite sprite) {
		imagesContainer.gameObject.SetActive(true);
		image.gameObject.SetActive(true);
		rawImage.gameObject.SetActive(false);
		image.sprite = sprite;
	}

	void SetIcon (Texture texture) {
		imagesContainer.gameObject.SetActive(true);
		image.gameObject.SetActive(false);
		rawImage.gameObject.SetActive(true);
		rawImage.texture = texture;
	}

	/// <summary>
	/// This only toggles the window; every public Show overload reaches it before filling in the
	/// question and buttons.
	/// </summary>
	protected virtual void Show () {
		window.Show();
	}

	protected virtual void Hide () {
		window.Hide();
	}
}
