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

		public static T Instantiate<T>(T original) where T : Object {
			return (T)ObjectCopier.Copy(original);
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj) {
			Player.ScheduleDestroy(obj);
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
