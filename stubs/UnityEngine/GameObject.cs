// Stand-in for UnityEngine.GameObject (Unity is not on this machine): a named node of the object tree
// that holds components. Its first component is always its RectTransform; a new one is a root of
// Player.Roots and active. Activation runs Awake/OnEnable/OnDisable through the Player's life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			// Every object here starts with a RectTransform, which transform returns, whereas in
			// Unity a new GameObject gets a plain Transform.
			RectTransform rectTransform = new RectTransform();
			rectTransform.gameObjectValue = this;
			components.Add(rectTransform);
			Player.AddRoot(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		/// <summary>
		/// Any int is stored here, unlike Unity, which accepts only layers 0 to 31 and logs an
		/// error for others.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf {
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy {
			get {
				if (!activeSelfValue) return false;
				Transform parent = transform.parent;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (activeSelfValue == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			Player.ActiveChanged(this, wasActive);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the types named by [RequireComponent] first, then the component; Awake and
		/// OnEnable run at once when the object is active in the hierarchy.</summary>
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type required in require.types) {
					if (required == null || GetComponent(required) != null) continue;
					if (required.IsAbstract) {
						Debug.LogError("Adding component " + componentType.Name + " failed: it requires a " + required.Name + ", which is abstract; add one first.");
						return null;
					}
					AddComponent(required);
				}
			}
			Component component = Player.CreateComponent(this, componentType);
			Player.Awaken(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T) return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component component in components) {
				if (type.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component component in components) {
				if (component is T) found.Add((T)(object)component);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found, false);
			return found.ToArray();
		}

		public T GetComponentInParent<T>(bool includeInactive) {
			for (Transform node = transform; (object)node != null; node = node.parent) {
				if (!includeInactive && !node.gameObject.activeInHierarchy) continue;
				T component = node.gameObject.GetComponent<T>();
				if (component != null) return component;
			}
			return default(T);
		}

		static bool CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found, bool firstOnly) {
			if (!includeInactive && !go.activeInHierarchy) return false;
			foreach (Component component in go.components) {
				if (component is T) {
					found.Add((T)(object)component);
					if (firstOnly) return true;
				}
			}
			foreach (Transform child in go.transform.children) {
				if (CollectInChildren(child.gameObject, includeInactive, found, firstOnly) && firstOnly) return true;
			}
			return false;
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		/// <summary>Calls the method of that name on every MonoBehaviour of this object (not when the
		/// object is inactive).</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component component in components.ToArray()) {
					if (component is MonoBehaviour && !component.wasDestroyed && Player.SendMessageTo(component, methodName, value)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
