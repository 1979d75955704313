// Stand-in for UnityEngine's attributes (Unity is not on this machine): markers the game puts on its
// classes and fields. SerializeField and NonSerialized decide what Instantiate copies and what
// Player.FillReferences fills; RequireComponent decides what AddComponent adds first. The inspector
// ones (HideInInspector, Header, Space, Range, ExecuteInEditMode) only carry their values, as there is no editor.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type[] types;

		public RequireComponent(Type requiredComponent) {
			types = new[] { requiredComponent };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
			types = new[] { requiredComponent, requiredComponent2 };
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute {
		public int order { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute {
		public readonly string header;

		public HeaderAttribute(string header) {
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute {
		public readonly float height;

		public SpaceAttribute() : this(8f) { }

		public SpaceAttribute(float height) {
			this.height = height;
		}
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max) {
			this.min = min;
			this.max = max;
		}
	}
}
