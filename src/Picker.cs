/*
 * Base for modal pickers shown through a UIAnimatedWindow on the same object. The submit and
 * cancel buttons hide the window and then raise OnSubmit or OnCancel. When Cancelable is set, a
 * click on the background does the same as cancel. Subclasses raise OnValueChanged through
 * CallValueChanged after they change their value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(UIAnimatedWindow))]
public class Picker : MonoBehaviour, IPointerClickHandler {

	public delegate void ValueHandler (Picker sender);
	public event ValueHandler OnValueChanged;
	public delegate void SubmitHandler (Picker sender);
	public event SubmitHandler OnSubmit;
	public delegate void CancelHandler (Picker sender);
	public event CancelHandler OnCancel;

	UIAnimatedWindow window;

	public UIAnimatedWindow Window {
		get {
			return window;
		}
	}

	[SerializeField]
	Image background;

	[SerializeField]
	Text title;
	public string Title {
		get {
			return title.text;
		}
		set {
			title.text = value;
		}
	}

	[SerializeField]
	protected Button submitButton;
	[SerializeField]
	protected Button cancelButton;

	[SerializeField, Space(order = 1), Header("Settings", order = 0)]
	bool cancelable;
	public bool Cancelable {
		get {
			return cancelable;
		}
		set {
			cancelable = value;
		}
	}

	protected virtual void Awake () {
		// Gives the background a UIForwardEvents component with a PointerClick trigger aimed at
		// this object; OnPointerClick below acts only on presses whose object is the background.
		var events = background.GetOrAddComponent<UIForwardEvents>();
		events.AddTrigger(gameObject, EventTriggerType.PointerClick);
		window = GetComponent<UIAnimatedWindow>();
		// Hide runs before the event, so submit and cancel handlers run with the window already
		// told to hide.
		submitButton.onClick.AddListener(() => {
			Hide();
			CallSubmit();
		});
		cancelButton.onClick.AddListener(() => {
			Hide();
			CallCancel();
		});
	}

	public virtual void OnPointerClick (PointerEventData eventData) {
		// All clicks are ignored when Cancelable is false, and so are clicks whose pressed object
		// is any element other than the background.
		if (!Cancelable || !eventData.pointerPress.Equals(background.gameObject)) {
			return;
		}
		Hide();
		CallCancel();
	}

	public virtual void Show () {
		window.Show();
	}

	public virtual void Hide () {
		window.Hide();
	}

	protected void CallValueChanged () {
		if (OnValueChanged != null) {
			OnValueChanged(this);
		}
	}

	protected void CallSubmit () {
		if (OnSubmit != null) {
			OnSubmit(this);
		}
	}

	protected void CallCancel () {
		if (OnCancel != null) {
			OnCancel(this);
		}
	}
}
