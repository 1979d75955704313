// Stand-in for UnityEngine.UI.Selectable and ColorBlock (Unity is not on this machine): the base of the UI
// controls; interactable unless switched off or under a CanvasGroup that is not interactable, it follows the
// pointer and the selection to a state (normal, highlighted, pressed, disabled) and tints its target graphic.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[Serializable]
	public struct ColorBlock {
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color disabledColor;
		public float colorMultiplier;
		public float fadeDuration;

		public static ColorBlock defaultColorBlock {
			get {
				return new ColorBlock {
					normalColor = new Color32(255, 255, 255, 255),
					highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255),
					disabledColor = new Color32(200, 200, 200, 128),
					colorMultiplier = 1f,
					fadeDuration = 0.1f
				};
			}
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler {
		/// <summary>
		/// Unity's Selectable.Transition also has None, SpriteSwap and Animation; this stub has
		/// ColorTint only, and its transition property below has no setter.
		/// </summary>
		public enum Transition { ColorTint }

		protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }

		[SerializeField]
		Transition transition_ = Transition.ColorTint;
		[SerializeField]
		ColorBlock colors_ = ColorBlock.defaultColorBlock;
		[SerializeField]
		bool interactable_ = true;
		[SerializeField]
		Graphic targetGraphic_;

		bool pointerInside, pointerDown, hasSelection;

		public Transition transition {
			get { return transition_; }
		}

		public ColorBlock colors {
			get { return colors_; }
			set { colors_ = value; OnSetProperty(); }
		}

		public Graphic targetGraphic {
			get { return targetGraphic_; }
			set { targetGraphic_ = value; OnSetProperty(); }
		}

		public bool interactable {
			get { return interactable_; }
			set {
				if (interactable_ == value)
					return;
				interactable_ = value;
				if (!interactable_ && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
					EventSystem.current.SetSelectedGameObject(null);
				OnSetProperty();
			}
		}

		// Interactable when switched on and every CanvasGroup above allows it.
		public virtual bool IsInteractable() {
			if (!interactable_)
				return false;
			// Unlike Unity, this walk does not stop at a CanvasGroup with ignoreParentGroups set,
			// so a non-interactable group above such a group still disables this control here.
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>()) {
					if (group.enabled && !group.interactable)
						return false;
				}
			}
			return true;
		}

		protected SelectionState currentSelectionState {
			get {
				if (!IsInteractable())
					return SelectionState.Disabled;
				if (pointerDown && pointerInside)
					return SelectionState.Pressed;
				if (hasSelection || pointerInside)
					return SelectionState.Highlighted;
				return SelectionState.Normal;
			}
		}

		void OnSetProperty() {
			if (isActiveAndEnabled)
				DoStateTransition(currentSelectionState, false);
		}

		void Evaluate() {
			if (IsActive() && IsInteractable())
				DoStateTransition(currentSelectionState, false);
		}

		protected override void OnEnable() {
			base.OnEnable();
			DoStateTransition(currentSelectionState, true);
		}

		protected override void OnDisable() {
			pointerInside = pointerDown = hasSelection = false;
			// Unity's OnDisable clears the tint instantly to white; this stub instead tints
			// instantly to the colour for the cleared state, normalColor or disabledColor.
			DoStateTransition(currentSelectionState, true);
			base.OnDisable();
		}

		protected virtual void DoStateTransition(SelectionState state, bool instant) {
			if (!gameObject.activeInHierarchy || transition_ != Transition.ColorTint || targetGraphic_ == null)
				return;
			Color tint;
			switch (state) {
				case SelectionState.Highlighted: tint = colors_.highlightedColor; break;
				case SelectionState.Pressed: tint = colors_.pressedColor; break;
				case SelectionState.Disabled: tint = colors_.disabledColor; break;
				default: tint = colors_.normalColor; break;
			}
			targetGraphic_.CrossFadeColor(tint * colors_.colorMultiplier, instant ? 0f : colors_.fadeDuration, true, true);
		}

		public virtual void OnPointerDown(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			// Unity also skips this selection when the navigation mode is None; this stub has no
			// navigation, so an interactable control is always selected on a left press.
			if (IsInteractable() && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			pointerDown = true;
			Evaluate();
		}

		public virtual void OnPointerUp(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			pointerDown = false;
			Evaluate();
		}

		public virtual void OnPointerEnter(PointerEventData eventData) {
			pointerInside = true;
			Evaluate();
		}

		public virtual void OnPointerExit(PointerEventData eventData) {
			pointerInside = false;
			Evaluate();
		}

		public virtual void OnSelect(BaseEventData eventData) {
			hasSelection = true;
			Evaluate();
		}

		public virtual void OnDeselect(BaseEventData eventData) {
			hasSelection = false;
			Evaluate();
		}
	}
}
