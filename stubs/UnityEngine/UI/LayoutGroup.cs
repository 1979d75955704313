// Stand-in for UnityEngine.UI HorizontalOrVerticalLayoutGroup, HorizontalLayoutGroup, VerticalLayoutGroup
// and ContentSizeFitter (Unity is not on this machine): a layout group places its active children in a row
// (left to right) or a column (top to bottom) by their sizes with the spacing between them, at the end of each
// frame; a fitter on the group's object sizes it to what the group needs; LayoutRebuilder lays out at once.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour {
		[SerializeField]
		float spacing_;

		public float spacing {
			get { return spacing_; }
		}

		internal abstract bool isVertical { get; }

		// The size the children need: their sizes and the spacing along the axis, the largest across it.
		internal Vector2 preferredSize {
			get {
				float along = 0f, across = 0f;
				int count = 0;
				foreach (RectTransform child in LaidOutChildren()) {
					Vector2 size = child.rect.size;
					along += isVertical ? size.y : size.x;
					across = Mathf.Max(across, isVertical ? size.x : size.y);
					count++;
				}
				if (count > 1)
					along += spacing_ * (count - 1);
				return isVertical ? new Vector2(across, along) : new Vector2(along, across);
			}
		}

		System.Collections.Generic.List<RectTransform> LaidOutChildren() {
			var children = new System.Collections.Generic.List<RectTransform>();
			for (int i = 0; i < transform.childCount; i++) {
				RectTransform child = transform.GetChild(i) as RectTransform;
				if (child != null && child.gameObject.activeSelf)
					children.Add(child);
			}
			return children;
		}

		// Anchors each child at the top left corner and places it after the one before.
		internal void SetLayout() {
			float cursor = 0f;
			foreach (RectTransform child in LaidOutChildren()) {
				Vector2 size = child.rect.size;
				Vector2 pivot = child.pivot;
				child.anchorMin = new Vector2(0f, 1f);
				child.anchorMax = new Vector2(0f, 1f);
				child.sizeDelta = size;
				if (isVertical) {
					child.anchoredPosition = new Vector2(size.x * pivot.x, -(cursor + size.y * (1f - pivot.y)));
					cursor += size.y + spacing_;
				} else {
					child.anchoredPosition = new Vector2(cursor + size.x * pivot.x, -size.y * (1f - pivot.y));
					cursor += size.x + spacing_;
				}
			}
		}

		protected virtual void LateUpdate() {
			LayoutRebuilder.Rebuild((RectTransform)transform, false);
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
		internal override bool isVertical { get { return false; } }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
		internal override bool isVertical { get { return true; } }
	}

	public class ContentSizeFitter : UIBehaviour {
		public enum FitMode { Unconstrained, PreferredSize }

		[SerializeField]
		FitMode horizontalFit_ = FitMode.Unconstrained;
		[SerializeField]
		FitMode verticalFit_ = FitMode.Unconstrained;

		public FitMode horizontalFit {
			get { return horizontalFit_; }
			set { horizontalFit_ = value; }
		}

		public FitMode verticalFit {
			get { return verticalFit_; }
			set { verticalFit_ = value; }
		}

		// Sizes the object on the fitted axes to what its layout group needs.
		internal void SetLayout() {
			HorizontalOrVerticalLayoutGroup group = GetComponent<HorizontalOrVerticalLayoutGroup>();
			if (group == null || !group.isActiveAndEnabled)
				return;
			RectTransform rect = (RectTransform)transform;
			Vector2 size = group.preferredSize;
			if (horizontalFit_ != FitMode.Unconstrained)
				rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
			if (verticalFit_ != FitMode.Unconstrained)
				rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
		}
	}

	public static class LayoutRebuilder {
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) {
			Rebuild(layoutRoot, true);
		}

		// Lays out the nested groups first, so that a group sizes its children by their fitted sizes.
		internal static void Rebuild(RectTransform root, bool nested) {
			if (root == null || !root.gameObject.activeInHierarchy)
				return;
			if (nested) {
				for (int i = 0; i < root.childCount; i++)
					Rebuild(root.GetChild(i) as RectTransform, true);
			}
			HorizontalOrVerticalLayoutGroup group = root.GetComponent<HorizontalOrVerticalLayoutGroup>();
			if (group != null && group.isActiveAndEnabled)
				group.SetLayout();
			ContentSizeFitter fitter = root.GetComponent<ContentSizeFitter>();
			if (fitter != null && fitter.isActiveAndEnabled)
				fitter.SetLayout();
		}
	}
}
