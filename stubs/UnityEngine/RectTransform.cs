// Stand-in for UnityEngine.RectTransform (Unity is not on this machine): a Transform with a rectangle
// laid out in its parent's rectangle by anchors (fractions of the parent), a pivot (fraction of its
// own rectangle), sizeDelta (size beyond the anchors' span) and anchoredPosition (pivot offset from
// the anchor point). A root has a parent rectangle of zero size at its origin.
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		public enum Axis {
			Horizontal = 0,
			Vertical = 1
		}

		Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
		Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
		Vector2 pivotValue = new Vector2(0.5f, 0.5f);
		Vector2 sizeDeltaValue = new Vector2(100f, 100f);
		Vector2 anchoredPositionValue;
		float localZ;

		internal RectTransform() { }

		public Vector2 anchorMin {
			get { return anchorMinValue; }
			set { anchorMinValue = value; hasChanged = true; }
		}

		public Vector2 anchorMax {
			get { return anchorMaxValue; }
			set { anchorMaxValue = value; hasChanged = true; }
		}

		public Vector2 pivot {
			get { return pivotValue; }
			set { pivotValue = value; hasChanged = true; }
		}

		public Vector2 sizeDelta {
			get { return sizeDeltaValue; }
			set { sizeDeltaValue = value; hasChanged = true; }
		}

		public Vector2 anchoredPosition {
			get { return anchoredPositionValue; }
			set { anchoredPositionValue = value; hasChanged = true; }
		}

		/// <summary>The rectangle in local space, relative to the pivot.</summary>
		public Rect rect {
			get {
				Rect parentRect = ParentRect();
				float width = parentRect.width * (anchorMaxValue.x - anchorMinValue.x) + sizeDeltaValue.x;
				float height = parentRect.height * (anchorMaxValue.y - anchorMinValue.y) + sizeDeltaValue.y;
				return new Rect(-pivotValue.x * width, -pivotValue.y * height, width, height);
			}
		}

		/// <summary>Sets sizeDelta so that the rectangle has that width or height with the current anchors.</summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			Rect parentRect = ParentRect();
			Vector2 delta = sizeDeltaValue;
			if (axis == Axis.Horizontal) delta.x = size - parentRect.width * (anchorMaxValue.x - anchorMinValue.x);
			else delta.y = size - parentRect.height * (anchorMaxValue.y - anchorMinValue.y);
			sizeDelta = delta;
		}

		/// <summary>Fills the four corners in world space: bottom left, top left, top right, bottom right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray) {
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}

		/// <summary>Takes the local layout, rotation and scale of source (Instantiate).</summary>
		internal void CopyLayout(RectTransform source) {
			anchorMinValue = source.anchorMinValue;
			anchorMaxValue = source.anchorMaxValue;
			pivotValue = source.pivotValue;
			sizeDeltaValue = source.sizeDeltaValue;
			anchoredPositionValue = source.anchoredPositionValue;
			localZ = source.localZ;
			localRotationValue = source.localRotationValue;
			localScaleValue = source.localScaleValue;
		}

		Rect ParentRect() {
			RectTransform parentRect = parentValue as RectTransform;
			return (object)parentRect != null ? parentRect.rect : new Rect(0f, 0f, 0f, 0f);
		}

		// The anchor point in the parent's space: the parent's rectangle at the anchors, interpolated
		// between anchorMin and anchorMax by the pivot.
		Vector2 AnchorReference() {
			Rect parentRect = ParentRect();
			float ax = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
			float ay = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
			return new Vector2(parentRect.x + parentRect.width * ax, parentRect.y + parentRect.height * ay);
		}

		internal override Vector3 GetLocalPosition() {
			Vector2 reference = AnchorReference();
			return new Vector3(reference.x + anchoredPositionValue.x, reference.y + anchoredPositionValue.y, localZ);
		}

		internal override void SetLocalPosition(Vector3 value) {
			Vector2 reference = AnchorReference();
			anchoredPositionValue = new Vector2(value.x - reference.x, value.y - reference.y);
			localZ = value.z;
		}
	}
}
