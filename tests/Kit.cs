// Test support for the component tests: builds objects as a scene would (fields set through reflection,
// the way the inspector sets them), loads the loaders the widgets ask for as the start does, and presses keys.
using System;
using System.Reflection;
using UnityEngine;

static class Kit {
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static GameObject Node(string name, Component parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>Adds T to a new object under parent and sets the given fields (name, value pairs).</summary>
	public static T Add<T>(string name, Component parent, params object[] fields) where T : Component {
		return Set(Node(name, parent).AddComponent<T>(), fields);
	}

	public static T Set<T>(T target, params object[] fields) {
		for (int i = 0; i < fields.Length; i += 2) Field(target, (string)fields[i]).SetValue(target, fields[i + 1]);
		return target;
	}

	public static object Get(object target, string field) {
		return Field(target, field).GetValue(target);
	}

	static FieldInfo Field(object target, string name) {
		for (Type type = target.GetType(); type != null; type = type.BaseType) {
			FieldInfo field = type.GetField(name, Fields);
			if (field != null) return field;
		}
		throw new MissingFieldException(target.GetType().Name, name);
	}

	/// <summary>Holds keys down for the next frame, as a player pressing them together.</summary>
	public static void Press(params KeyCode[] keys) {
		MethodInfo press = typeof(Input).GetMethod("Press", BindingFlags.Static | BindingFlags.NonPublic);
		foreach (KeyCode key in keys) press.Invoke(null, new object[] { key });
	}

	/// <summary>The locale, settings and accessibility loaders, decrypting as AppLogic.Init sets them and
	/// initialized; loaded too (in the start's order) unless load is false.</summary>
	public static LocaleManager Loaders(bool load = true) {
		var root = Node("Loaders");
		var locale = root.AddComponent<LocaleManager>();
		locale.DecryptionHandler = (data) => Cryptography.Decrypt(data, AppLogic.EncryptionPassword);
		root.AddComponent<SettingsController>();
		root.AddComponent<AccessibilityController>();
		foreach (Loader loader in root.GetComponents<Loader>()) loader.Init();
		if (load) Load();
		return locale;
	}

	public static void Load() {
		foreach (Loader loader in Loader.GetInstance<LocaleManager>().GetComponents<Loader>()) loader.Load();
	}
}
