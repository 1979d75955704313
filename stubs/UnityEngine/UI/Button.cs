// Stand-in for UnityEngine.UI.Button (Unity is not on this machine): a Selectable that invokes onClick when
// clicked or submitted while active and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler {
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField]
		ButtonClickedEvent onClick_ = new ButtonClickedEvent();

		public ButtonClickedEvent onClick {
			get { return onClick_; }
		}

		void Press() {
			if (!IsActive() || !IsInteractable())
				return;
			onClick_.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData) {
			Press();
		}
	}
}
