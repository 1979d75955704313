// Test support for the component tests: builds objects as a scene would (fields set through Program.Set,
// the way the inspector sets them), loads the loaders the widgets ask for as the start does, and presses keys.
using System.Reflection;
using UnityEngine;

static class Kit {
	public static GameObject Node(string name, Component parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>Adds T to a new object under parent and sets the given fields (name, value pairs).</summary>
	public static T Add<T>(string name, Component parent, params object[] fields) where T : Component {
		return Program.Set(Node(name, parent).AddComponent<T>(), fields);
	}

	/// <summary>Holds keys down for the next frame, as a player pressing them together.</summary>
	public static void Press(params KeyCode[] keys) {
		MethodInfo press = typeof(Input).GetMethod("Press", BindingFlags.Static | BindingFlags.NonPublic);
		foreach (KeyCode key in keys) press.Invoke(null, new object[] { key });
	}

	/// <summary>The locale, settings and accessibility loaders, decrypting as AppLogic.Init sets them,
	/// initialized and loaded in the start's order.</summary>
	public static LocaleManager Loaders() {
		var root = Node("Loaders");
		var locale = root.AddComponent<LocaleManager>();
		locale.DecryptionHandler = (data) => Cryptography.Decrypt(data, AppLogic.EncryptionPassword);
		root.AddComponent<SettingsController>();
		root.AddComponent<AccessibilityController>();
		foreach (Loader loader in root.GetComponents<Loader>()) loader.Init();
		foreach (Loader loader in root.GetComponents<Loader>()) loader.Load();
		return locale;
	}
}
