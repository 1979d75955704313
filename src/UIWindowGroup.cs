using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWindowGroup : MonoBehaviour {

	/*
	 * Determines how this group starts the game
	 */
	public enum StartMode {
		None,
		Show,
		Hide
	}

	[SerializeField]
	List<UIAnimatedWindow> windows;
	[SerializeField]
	StartMode startMode;

	/*
	 * Getters
	 */
	public bool IsVisible {
		get {
			return windows.Count(w => w.IsVisible) == windows.Count;
		}
	}

	public bool IsAnyVisible {
		get {
			return windows.Any(w => w.IsVisible);
		}
	}

	public bool IsAnimating {
		get {
			return windows.Count(w => w.IsAnimating) == windows.Count;
		}
	}

	public bool IsAnyAnimating {
		get {
			return windows.Any(w => w.IsAnimating);
		}
	}

	/*
	 * Check the start mode and set the group accordingly
	 */
	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		switch (startMode) {
		case StartMode.Show:
			Show();
			break;
		case StartMode.Hide:
			Hide();
			break;
		case StartMode.None:
		default:
			break;
		}
	}

	/*
	 * Show with the default animation
	 */
	public virtual void Show () {
		windows.ForEach(w => {
			w.Show();
		});
	}

	/*
	 * Show with custom transition speed
	 */
	public virtual void Show (float animTime) {
		windows.ForEach(w => {
			w.Show(animTime, 0f);
		});
	}

	/*
	 * Hide with the default animation
	 */
	public virtual void Hide () {
		windows.ForEach(w => {
			w.Hide();
		});
	}

	/*
	 * Hide with custom transition speed
	 */
	public virtual void Hide (float animTime) {
		windows.ForEach(w => {
			w.Hide(animTime, 0f);
		});
	}
}
