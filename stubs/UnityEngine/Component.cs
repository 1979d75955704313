// Stand-in for UnityEngine.Component (Unity is not on this machine): a part attached to one GameObject;
// its name and component look-ups are those of its GameObject.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject gameObjectValue;

		public GameObject gameObject {
			get { return gameObjectValue; }
		}

		public Transform transform {
			get { return gameObjectValue.transform; }
		}

		public override string name {
			get { return gameObjectValue.name; }
			set { gameObjectValue.name = value; }
		}

		public T GetComponent<T>() {
			return gameObjectValue.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObjectValue.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObjectValue.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			return gameObjectValue.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObjectValue.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>() {
			return gameObjectValue.GetComponentInParent<T>(false);
		}
	}
}
