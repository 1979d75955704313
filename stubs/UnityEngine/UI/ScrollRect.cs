// Stand-in for UnityEngine.UI.ScrollRect and CanvasUpdate (Unity is not on this machine): moves its content
// under its viewport by dragging and scrolling, on the enabled axes, kept inside the viewport's bounds;
// the content glides on with its velocity after a drag when inertia is on; normalized positions from 0 to 1
// map the content's hidden part; optional scrollbars follow and drive the position.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	/// <summary>
	/// Only the PostLayout stage is declared here, with Unity's value of 2; Unity's CanvasUpdate
	/// also has Prelayout, Layout, PreRender, LatePreRender and MaxUpdateValue.
	/// </summary>
	public enum CanvasUpdate {
		PostLayout = 2
	}

	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler {
		[SerializeField]
		RectTransform content_;
		[SerializeField]
		bool horizontal_ = true;
		[SerializeField]
		bool vertical_ = true;
		[SerializeField]
		bool inertia_ = true;
		[SerializeField]
		float decelerationRate_ = 0.135f;
		[SerializeField]
		float scrollSensitivity_ = 1f;
		[SerializeField]
		RectTransform viewport_;
		[SerializeField]
		Scrollbar horizontalScrollbar_;
		[SerializeField]
		Scrollbar verticalScrollbar_;

		Vector2 velocity_;
		bool dragging;
		Vector2 pointerStart;
		Vector2 contentStart;
		Vector2 previousPosition;
		bool hasPrevious;

		public RectTransform content { get { return content_; } }
		public bool horizontal { get { return horizontal_; } set { horizontal_ = value; } }
		public bool vertical { get { return vertical_; } set { vertical_ = value; } }
		public bool inertia { get { return inertia_; } set { inertia_ = value; } }
		public RectTransform viewport { get { return viewport_; } }
		public Vector2 velocity { get { return velocity_; } }

		public Scrollbar horizontalScrollbar {
			get { return horizontalScrollbar_; }
			set {
				if (horizontalScrollbar_ != null)
					horizontalScrollbar_.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
				horizontalScrollbar_ = value;
				if (horizontalScrollbar_ != null && isActiveAndEnabled)
					horizontalScrollbar_.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
			}
		}

		public Scrollbar verticalScrollbar {
			get { return verticalScrollbar_; }
			set {
				if (verticalScrollbar_ != null)
					verticalScrollbar_.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
				verticalScrollbar_ = value;
				if (verticalScrollbar_ != null && isActiveAndEnabled)
					verticalScrollbar_.onValueChanged.AddListener(SetVerticalNormalizedPosition);
			}
		}

		protected RectTransform viewRect {
			get { return viewport_ != null ? viewport_ : (RectTransform)transform; }
		}

		// The world rectangle of a RectTransform, from its corners.
		static Rect WorldRect(RectTransform rect) {
			var corners = new Vector3[4];
			rect.GetWorldCorners(corners);
			return Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
		}

		// World units of the content per unit of its anchored position, along each axis.
		Vector2 ContentScale(Rect world) {
			Rect local = content_.rect;
			return new Vector2(local.width != 0 ? world.width / local.width : 1f, local.height != 0 ? world.height / local.height : 1f);
		}

		float GetNormalizedPosition(int axis) {
			if (content_ == null)
				return 0f;
			Rect view = WorldRect(viewRect), world = WorldRect(content_);
			float viewMin = axis == 0 ? view.xMin : view.yMin, contentMin = axis == 0 ? world.xMin : world.yMin;
			float hidden = axis == 0 ? world.width - view.width : world.height - view.height;
			if (hidden <= 0f)
				return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / hidden;
		}

		void SetNormalizedPosition(float value, int axis) {
			if (content_ == null)
				return;
			Rect view = WorldRect(viewRect), world = WorldRect(content_);
			float hidden = axis == 0 ? world.width - view.width : world.height - view.height;
			if (hidden <= 0f)
				return;
			float viewMin = axis == 0 ? view.xMin : view.yMin, contentMin = axis == 0 ? world.xMin : world.yMin;
			float offset = viewMin - value * hidden - contentMin;
			Vector2 scale = ContentScale(world);
			Vector2 position = content_.anchoredPosition;
			if (axis == 0)
				position.x += offset / scale.x;
			else
				position.y += offset / scale.y;
			if (position != content_.anchoredPosition) {
				content_.anchoredPosition = position;
				velocity_ = Vector2.zero;
			}
		}

		public float horizontalNormalizedPosition {
			get { return GetNormalizedPosition(0); }
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition {
			get { return GetNormalizedPosition(1); }
			set { SetNormalizedPosition(value, 1); }
		}

		public Vector2 normalizedPosition {
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
		}

		void SetHorizontalNormalizedPosition(float value) { SetNormalizedPosition(value, 0); }

		void SetVerticalNormalizedPosition(float value) { SetNormalizedPosition(value, 1); }

		protected virtual void SetContentAnchoredPosition(Vector2 position) {
			if (!horizontal_)
				position.x = content_.anchoredPosition.x;
			if (!vertical_)
				position.y = content_.anchoredPosition.y;
			if (position != content_.anchoredPosition)
				content_.anchoredPosition = position;
		}

		// The move (in anchored units) that brings the content back inside the viewport: a content larger than
		// the viewport covers it, a smaller one stays within it.
		Vector2 CalculateOffset() {
			Rect view = WorldRect(viewRect), world = WorldRect(content_);
			Vector2 scale = ContentScale(world);
			return new Vector2(AxisOffset(view.xMin, view.xMax, world.xMin, world.xMax) / scale.x, AxisOffset(view.yMin, view.yMax, world.yMin, world.yMax) / scale.y);
		}

		static float AxisOffset(float viewMin, float viewMax, float contentMin, float contentMax) {
			bool larger = contentMax - contentMin > viewMax - viewMin;
			if (larger ? contentMin > viewMin : contentMin < viewMin)
				return viewMin - contentMin;
			if (larger ? contentMax < viewMax : contentMax > viewMax)
				return viewMax - contentMax;
			return 0f;
		}

		/// <summary>
		/// Moves the content straight back inside the bounds every time it is called. This is like
		/// Unity's Clamped movement type. The stub has no movementType or elasticity, so Unity's
		/// default Elastic overshoot and spring-back, and its Unrestricted mode, never happen.
		/// </summary>
		void Clamp() {
			Vector2 offset = CalculateOffset();
			if (!horizontal_)
				offset.x = 0f;
			if (!vertical_)
				offset.y = 0f;
			if (offset != Vector2.zero)
				SetContentAnchoredPosition(content_.anchoredPosition + offset);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			velocity_ = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content_ == null)
				return;
			pointerStart = eventData.position;
			contentStart = content_.anchoredPosition;
			dragging = true;
		}

		/// <summary>
		/// Unity maps the pointer into the viewport's local space through the event camera before
		/// taking the drag delta. This stub instead divides the screen-space delta by the content's
		/// world-per-local scale.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData) {
			if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content_ == null)
				return;
			Vector2 scale = ContentScale(WorldRect(content_));
			Vector2 moved = eventData.position - pointerStart;
			SetContentAnchoredPosition(contentStart + new Vector2(moved.x / scale.x, moved.y / scale.y));
			Clamp();
		}

		public virtual void OnEndDrag(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			dragging = false;
		}

		public virtual void OnScroll(PointerEventData data) {
			if (!IsActive() || content_ == null)
				return;
			Vector2 delta = data.scrollDelta;
			delta.y *= -1;
			if (vertical_ && !horizontal_) {
				if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
					delta.y = delta.x;
				delta.x = 0;
			}
			if (horizontal_ && !vertical_) {
				if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
					delta.x = delta.y;
				delta.y = 0;
			}
			SetContentAnchoredPosition(content_.anchoredPosition + delta * scrollSensitivity_);
			Clamp();
		}

		// After layout the scrollbars follow, and the content's present place is taken as the previous one, so
		// that a move made in code does not count as drag speed.
		public virtual void Rebuild(CanvasUpdate executing) {
			if (executing != CanvasUpdate.PostLayout || content_ == null)
				return;
			UpdateScrollbars();
			previousPosition = content_.anchoredPosition;
			hasPrevious = true;
		}

		void UpdateScrollbars() {
			if (content_ == null)
				return;
			Rect view = WorldRect(viewRect), world = WorldRect(content_);
			if (horizontalScrollbar_ != null) {
				horizontalScrollbar_.size = world.width > 0 ? Mathf.Clamp01(view.width / world.width) : 1f;
				horizontalScrollbar_.Set(horizontalNormalizedPosition, false);
			}
			if (verticalScrollbar_ != null) {
				verticalScrollbar_.size = world.height > 0 ? Mathf.Clamp01(view.height / world.height) : 1f;
				verticalScrollbar_.Set(verticalNormalizedPosition, false);
			}
		}

		protected virtual void LateUpdate() {
			if (content_ == null)
				return;
			float deltaTime = Time.unscaledDeltaTime;
			if (!hasPrevious) {
				previousPosition = content_.anchoredPosition;
				hasPrevious = true;
			}
			if (dragging) {
				if (inertia_ && deltaTime > 0f)
					velocity_ = Vector2.Lerp(velocity_, (content_.anchoredPosition - previousPosition) / deltaTime, deltaTime * 10f);
			} else if (velocity_ != Vector2.zero) {
				if (inertia_ && deltaTime > 0f) {
					SetContentAnchoredPosition(content_.anchoredPosition + velocity_ * deltaTime);
					velocity_ *= Mathf.Pow(decelerationRate_, deltaTime);
					if (Mathf.Abs(velocity_.x) < 1f && Mathf.Abs(velocity_.y) < 1f)
						velocity_ = Vector2.zero;
				} else {
					velocity_ = Vector2.zero;
				}
			}
			Clamp();
			UpdateScrollbars();
			previousPosition = content_.anchoredPosition;
		}

		protected override void OnEnable() {
			base.OnEnable();
			if (horizontalScrollbar_ != null)
				horizontalScrollbar_.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
			if (verticalScrollbar_ != null)
				verticalScrollbar_.onValueChanged.AddListener(SetVerticalNormalizedPosition);
		}

		protected override void OnDisable() {
			if (horizontalScrollbar_ != null)
				horizontalScrollbar_.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
			if (verticalScrollbar_ != null)
				verticalScrollbar_.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
			dragging = false;
			velocity_ = Vector2.zero;
			base.OnDisable();
		}
	}
}
