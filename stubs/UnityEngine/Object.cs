// Stand-in for UnityEngine.Object (Unity is not on this machine): the base of everything the engine
// owns. A destroyed object compares equal to null and converts to false, as in Unity; Instantiate
// deep-copies a GameObject tree (see ObjectCopier.cs); Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Flags]
	public enum HideFlags {
		None = 0,
		HideInHierarchy = 1
	}

	public class Object {
		string objectName;
		internal bool wasDestroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public static bool operator ==(Object x, Object y) {
			bool xMissing = (object)x == null;
			bool yMissing = (object)y == null;
			if (xMissing && yMissing) return true;
			if (yMissing) return x.wasDestroyed;
			if (xMissing) return y.wasDestroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool(Object exists) {
			return exists != null;
		}

		public override bool Equals(object other) {
			Object otherObject = other as Object;
			if (other != null && (object)otherObject == null) return false;
			return this == otherObject;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original) {
			return ObjectCopier.Copy(original, null, false);
		}

		public static Object Instantiate(Object original, Transform parent) {
			return ObjectCopier.Copy(original, parent, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) {
			return ObjectCopier.Copy(original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)ObjectCopier.Copy(original, null, false);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return (T)ObjectCopier.Copy(original, parent, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			return (T)ObjectCopier.Copy(original, parent, worldPositionStays);
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj) {
			Player.ScheduleDestroy(obj);
		}

		public static void DestroyImmediate(Object obj) {
			Player.DestroyNow(obj);
		}

		/// <summary>Marks the root GameObject of the target so that unloading scenes keeps it.</summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			Component component = target as Component;
			if (component != null) go = component.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		/// <summary>The first component of that type on a GameObject that is active in the hierarchy.</summary>
		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type) {
			foreach (Object found in Player.FindActive(type)) return found;
			return null;
		}
	}
}
