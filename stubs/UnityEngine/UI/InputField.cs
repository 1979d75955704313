// Stand-in for UnityEngine.UI.InputField (Unity is not on this machine): an editable text, shown in its
// text component; every change invokes onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class InputField : Selectable {
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField]
		Text textComponent_;
		[SerializeField]
		string text_ = "";
		[SerializeField]
		OnChangeEvent onValueChanged_ = new OnChangeEvent();

		bool focused;
		// The engine takes the focus in the LateUpdate after ActivateInputField: isFocused shows it from the next frame.
		int focusFrame;

		public OnChangeEvent onValueChanged {
			get { return onValueChanged_; }
		}

		public string text {
			get { return text_; }
			set {
				string input = value ?? "";
				if (input == text_)
					return;
				text_ = input;
				UpdateLabel();
				onValueChanged_.Invoke(text_);
			}
		}

		public bool isFocused {
			get { return focused && Time.frameCount > focusFrame; }
		}

		void UpdateLabel() {
			if (textComponent_ != null)
				textComponent_.text = text_;
		}

		public void ActivateInputField() {
			if (!isActiveAndEnabled || !IsInteractable())
				return;
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != gameObject)
				EventSystem.current.SetSelectedGameObject(gameObject);
			if (!focused)
				focusFrame = Time.frameCount;
			focused = true;
		}

		public void DeactivateInputField() {
			focused = false;
		}

		public override void OnSelect(BaseEventData eventData) {
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData) {
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		protected override void OnDisable() {
			DeactivateInputField();
			base.OnDisable();
		}

		protected override void Start() {
			base.Start();
			UpdateLabel();
		}
	}
}
