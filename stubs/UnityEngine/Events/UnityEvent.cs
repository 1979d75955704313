// Stand-in for UnityEngine.Events.UnityEvent (Unity is not on this machine): a list of listeners
// called in the order they were added. Listeners added while it runs wait for the next Invoke.
// Instantiate gives a copied component a new, empty event (listeners added by code are not copied).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	[Serializable]
	public abstract class UnityEventBase {
		internal readonly List<Delegate> listeners = new List<Delegate>();

		internal void Add(Delegate call) {
			listeners.Add(call);
		}

		internal void Remove(Delegate call) {
			listeners.RemoveAll(listener => listener.Equals(call));
		}

		public void RemoveAllListeners() {
			listeners.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) {
			Add(call);
		}

		public void RemoveListener(UnityAction call) {
			Remove(call);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) {
			Add(call);
		}

		public void RemoveListener(UnityAction<T0> call) {
			Remove(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase {
		public void AddListener(UnityAction<T0, T1, T2> call) {
			Add(call);
		}

		public void Invoke(T0 arg0, T1 arg1, T2 arg2) {
			foreach (UnityAction<T0, T1, T2> call in listeners.ToArray()) call(arg0, arg1, arg2);
		}
	}
}
