using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class UIWindow : MonoBehaviour {

	protected static UIWindow currentWindow;

	/***
	 * Represents a UI transform with common attributes
	 */
	public class WindowTarget {

		GameObject gameObject;
		Transform transform;
		RectTransform rectTransform;
		CanvasGroup canvasGroup;

		/***
		 * Constructors
		 */
		public WindowTarget (GameObject gameObject) {
			this.gameObject = gameObject;
			transform = this.gameObject.transform;
			rectTransform = this.gameObject.GetComponent<RectTransform>();
			canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
			if (!canvasGroup) {
				Debug.LogWarning("UIAnimatedWindow: Target must have a CanvasGroup component attached", this.gameObject);
			}
		}

		/***
		 * Getters
		 */
		public GameObject GameObject {
			get {
				return gameObject;
			}
		}

		public Transform Transform {
			get {
				return transform;
			}
		}

		public RectTransform RectTransform {
			get {
				return rectTransform;
			}
		}

		public CanvasGroup CanvasGroup {
			get {
				return canvasGroup;
			}
		}

		public void ToggleCanvasGroup (bool interactable) {
			canvasGroup.interactable = interactable;
			canvasGroup.blocksRaycasts = interactable;
		}
	}

	/***
	 * Represents a call to trigger on a receiver when a window behavior occurs
	 */
	[Serializable]
	public class WindowTrigger {

		/*
		 * Describes the various behaviors that can cause
		 * a function call queued for triggering
		 */
		public enum TriggerType {
			ShowStarted,
			HideStarted,
			ShowCompleted,
			HideCompleted
		}

		[SerializeField]
		GameObject target;
		[SerializeField]
		string functionName;
		[SerializeField]
		SendMessageOptions options;
		[SerializeField]
		TriggerType trigger = TriggerType.ShowCompleted;

		public GameObject Target {
			get {
				return target;
			}
		}

		public string FunctionName {
			get {
				return functionName;
			}
		}

		public TriggerType Trigger {
			get {
				return trigger;
			}
		}

		public SendMessageOptions Options {
			get {
				return options;
			}
		}
	}

	/*
	 * Delegate handlers
	 */
	public delegate void WindowHandler (UIWindow sender);
	public delegate void ShowHandler (UIWindow sender);
	public delegate void HideHandler (UIWindow sender);

	/*
	 * Window events
	 */
	public event WindowHandler OnInit;
	public event ShowHandler OnShowStarted;
	public event HideHandler OnHideStarted;
	public event ShowHandler OnShow;
	public event HideHandler OnHide;

	/*
	 * Getters and properties
	 */
	public static UIWindow CurrentWindow {
		get {
			return currentWindow;
		}
	}

	protected Guid id;
	public Guid Id {
		get {
			return id;
		}
	}

	bool initialized;
	public bool Initialized {
		get {
			return initialized;
		}
	}

	[SerializeField]
	protected GameObject target;
	WindowTarget windowTarget;
	public WindowTarget Target {
		get {
			return windowTarget;
		}
		protected set {
			windowTarget = value;
			target = windowTarget.GameObject;
		}
	}

	[SerializeField]
	protected bool startsVisible;
	public bool StartsVisible {
		get {
			return startsVisible;
		}
		set {
			startsVisible = value;
		}
	}

	[SerializeField]
	protected bool disableOnHidden = true;
	public bool DisableOnHidden {
		get {
			return disableOnHidden;
		}
		set {
			disableOnHidden = value;
		}
	}

	protected bool isVisible;
	public bool IsVisible {
		get {
			return isVisible;
		}
	}
	protected bool isBusy;
	public bool IsBusy {
		get {
			return isBusy;
		}
		set {
			isBusy = value;
		}
	}

	/*
	 * List of triggers to call when this window undergoes
	 * show and hide behaviors
	 */
	[SerializeField]
	List<WindowTrigger> triggers;

	protected virtual void Awake () {
		id = Guid.NewGuid();
		Target = new WindowTarget(target ? target : gameObject);
		windowTarget = new WindowTarget(target);
	}

	protected virtual void Start () {
		if (!startsVisible && disableOnHidden) {
			target.SetActive(false);
		}
		CallInitHandler();
	}

	public virtual void Show () {
		currentWindow = this;
		if (!target.activeSelf) {
			target.SetActive(true);
		}
		isVisible = true;
		CallShowStartedHandler();
		CallShowHandler();
	}

	public virtual void Hide () {
		if (currentWindow == this) currentWindow = null;
		isVisible = false;
		if (disableOnHidden) {
			target.SetActive(false);
		}
		CallHideStartedHandler();
		CallHideHandler();
	}

	/*
	 * Call events handlers this was initialized
	 */
	protected void CallInitHandler () {
		initialized = true;
		if (OnInit != null) {
			OnInit(this);
		}
	}

	/*
	 * Call events handlers when this window starts
	 * the show animation
	 */
	protected void CallShowStartedHandler () {
		if (OnShowStarted != null) {
			OnShowStarted(this);
		}
		CallTriggers(WindowTrigger.TriggerType.ShowStarted);
	}

	/*
	 * Call events handlers once this window has
	 * completed its show animation
	 */
	protected void CallShowHandler () {
		if (OnShow != null) {
			OnShow(this);
		}
		CallTriggers(WindowTrigger.TriggerType.ShowCompleted);
	}

	/*
	 * Call events handlers when this window starts
	 * the hide animation
	 */
	protected void CallHideStartedHandler () {
		if (OnHideStarted != null) {
			OnHideStarted(this);
		}
		CallTriggers(WindowTrigger.TriggerType.HideStarted);
	}

	/*
	 * Call events handlers once this window has
	 * completed its hide animation
	 */
	protected void CallHideHandler () {
		if (OnHide != null) {
			OnHide(this);
		}
		CallTriggers(WindowTrigger.TriggerType.HideCompleted);
	}

	/*
	 * Remove all current references from this
	 * window's events
	 */
	public void DisposeEvents () {
		OnShowStarted = null;
		OnShow = null;
		OnHideStarted = null;
		OnHide = null;
	}

	/*
	 * Get triggers by type and call them
	 */
	protected void CallTriggers (WindowTrigger.TriggerType triggerType) {
		IEnumerable<WindowTrigger> relevantTriggers = triggers.Where(t => t.Trigger == triggerType);
		foreach (WindowTrigger trigger in relevantTriggers) {
			trigger.Target.SendMessage(trigger.FunctionName, trigger.Options);
		}
	}

	/*
	 * Toggle interaction capabilities of this UI window
	 */
	public void ToggleCanvasGroup (bool interactable) {
		Target.ToggleCanvasGroup(interactable);
	}
}
