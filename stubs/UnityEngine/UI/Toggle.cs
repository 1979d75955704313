// Stand-in for UnityEngine.UI.Toggle (Unity is not on this machine): an on/off Selectable; a click flips it
// and every change of isOn invokes onValueChanged with the new value.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler {
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField]
		bool isOn_ = true;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn {
			get { return isOn_; }
			set {
				if (isOn_ == value)
					return;
				isOn_ = value;
				onValueChanged.Invoke(isOn_);
			}
		}

		void InternalToggle() {
			if (!IsActive() || !IsInteractable())
				return;
			isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			InternalToggle();
		}

		public virtual void OnSubmit(BaseEventData eventData) {
			InternalToggle();
		}
	}
}
