// Stand-in for UnityEngine.Transform (Unity is not on this machine): the place of a GameObject in the
// object tree (parent, ordered children) and its local position, rotation and scale, composed down
// the tree into world values. Every GameObject here holds a RectTransform, which derives from this.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPositionValue;
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;

		internal Transform() { }

		public bool hasChanged { get; set; } = true;

		public Transform parent {
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>The children, in sibling order.</summary>
		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		/// <summary>Moves this object under parent (null: to the roots) as its last child. With
		/// worldPositionStays the world position, rotation and scale are kept, otherwise the local ones.</summary>
		public void SetParent(Transform parent, bool worldPositionStays) {
			if ((object)parent == (object)parentValue) return;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			GameObject go = gameObject;
			bool wasActive = go.activeInHierarchy;
			if ((object)parentValue != null) parentValue.children.Remove(this);
			else Player.RemoveRoot(go);
			parentValue = parent;
			if ((object)parent != null) parent.children.Add(this);
			else Player.AddRoot(go);
			if (worldPositionStays) {
				localRotationValue = (object)parent == null ? worldRotation : Inverse(parent.rotation) * worldRotation;
				Vector3 parentScale = (object)parent == null ? Vector3.one : parent.lossyScale;
				localScaleValue = Divide(worldScale, parentScale);
				position = worldPosition;
			}
			hasChanged = true;
			if (wasActive != go.activeInHierarchy) Player.ActiveChanged(go, wasActive);
		}

		public int GetSiblingIndex() {
			return Siblings().IndexOf(this);
		}

		public void SetSiblingIndex(int index) {
			List<Transform> siblings = Siblings();
			siblings.Remove(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public void SetAsFirstSibling() {
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling() {
			SetSiblingIndex(int.MaxValue);
		}

		List<Transform> Siblings() {
			return (object)parentValue != null ? parentValue.children : Player.RootTransforms();
		}

		internal virtual Vector3 GetLocalPosition() {
			return localPositionValue;
		}

		internal virtual void SetLocalPosition(Vector3 value) {
			localPositionValue = value;
		}

		public Vector3 localPosition {
			get { return GetLocalPosition(); }
			set { SetLocalPosition(value); hasChanged = true; }
		}

		public Vector3 position {
			get { return (object)parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = (object)parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion localRotation {
			get { return localRotationValue; }
			set { localRotationValue = value; hasChanged = true; }
		}

		public Quaternion rotation {
			get { return (object)parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
		}

		public Vector3 localScale {
			get { return localScaleValue; }
			set { localScaleValue = value; hasChanged = true; }
		}

		/// <summary>The scale in the world, the product of the local scales up the tree.</summary>
		public Vector3 lossyScale {
			get { return (object)parentValue == null ? localScaleValue : Scale(parentValue.lossyScale, localScaleValue); }
		}

		/// <summary>Turns by the Euler angles (degrees) about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotationValue * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>A point in this object's local space, in world space.</summary>
		public Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = localPosition + RotateVector(localRotationValue, Scale(localScaleValue, point));
			return (object)parentValue == null ? inParent : parentValue.TransformPoint(inParent);
		}

		/// <summary>A world point, in this object's local space.</summary>
		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = (object)parentValue == null ? point : parentValue.InverseTransformPoint(point);
			return Divide(RotateVector(Inverse(localRotationValue), inParent - localPosition), localScaleValue);
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		static Quaternion Inverse(Quaternion q) {
			float norm = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / norm, -q.y / norm, -q.z / norm, q.w / norm);
		}

		static Vector3 RotateVector(Quaternion q, Vector3 v) {
			// v' = v + 2w(u x v) + 2u x (u x v), with u the vector part of q
			float cx = q.y * v.z - q.z * v.y, cy = q.z * v.x - q.x * v.z, cz = q.x * v.y - q.y * v.x;
			float ccx = q.y * cz - q.z * cy, ccy = q.z * cx - q.x * cz, ccz = q.x * cy - q.y * cx;
			return new Vector3(v.x + 2f * (q.w * cx + ccx), v.y + 2f * (q.w * cy + ccy), v.z + 2f * (q.w * cz + ccz));
		}
	}
}
