/*
 * Plays the sibling Audio when its UIBaseScreen window starts to show or hide, and each case can
 * be turned off in the Inspector. Awake caches both components, then Start attaches the handlers.
 * If the window is already animating when Start runs, the sound plays at once, so an animation
 * that began earlier is still heard. The hide sound plays only while the object is active in the
 * hierarchy.
 */
using UnityEngine;

[RequireComponent(typeof(UIBaseScreen))]
[RequireComponent(typeof(Audio))]
public class AudioScreen : MonoBehaviour {

	private UIBaseScreen screen;
	private Audio sound;

	[SerializeField]
	private bool playOnShow = true;

	[SerializeField]
	private bool playOnHide = true;

	private void Awake() {
		sound = GetComponent<Audio>();
		screen = GetComponent<UIBaseScreen>();
	}

	private void Start() {
		if (playOnShow) {
			screen.Window.OnShowStarted += delegate (UIWindow sender) {
				sound.Play();
			};
			if (screen.Window.IsAnimating) {
				sound.Play();
			}
		}
		if (playOnHide) {
			screen.Window.OnHideStarted += delegate (UIWindow sender) {
				if (gameObject.activeInHierarchy) {
					sound.Play();
				}
			};
		}
	}
}
