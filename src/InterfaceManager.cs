/*
 * Finds the game's screens: every UIBaseScreen under this object, active or not, collected when
 * the manager initializes (or on first use). It also gives the Canvas the screens are drawn on and
 * shows or hides the splash screen.
 */
using System.Linq;
using UnityEngine;

public class InterfaceManager : Controller<InterfaceManager> {
	private UIBaseScreen[] screens;

	public Canvas Canvas {
		get { return GetComponentInParent<Canvas>(); }
	}

	private UIBaseScreen[] Screens {
		get {
			if (screens == null) {
				screens = GetComponentsInChildren<UIBaseScreen>(true);
			}
			return screens;
		}
	}

	public override void Init() {
		screens = GetComponentsInChildren<UIBaseScreen>(true);

		InitCompleted();
	}

	public override void Load() {
		base.Load();

		LoadCompleted();
	}

	/// <summary>
	/// The first screen of type T.
	/// </summary>
	public T GetScreen<T>() where T : UIBaseScreen {
		return Screens.OfType<T>().FirstOrDefault();
	}

	/// <summary>
	/// The screen of type T with that id.
	/// </summary>
	public T GetScreen<T>(string id) where T : UIBaseScreen {
		return Screens.OfType<T>().FirstOrDefault(s => s.Id == id);
	}

	public void ToggleSplash(bool visible) {
		if (visible) {
			GetScreen<UISplash>().Show();
		} else {
			GetScreen<UISplash>().Hide();
		}
	}
}
