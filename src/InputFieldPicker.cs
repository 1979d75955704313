/*
 * Ties an InputField on the same object to a picker: a click on the field subscribes to the
 * picker's OnSubmit and shows it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public abstract class InputFieldPicker<T> : MonoBehaviour, IPointerClickHandler where T : Picker {

	[SerializeField]
	protected T picker;

	InputField inputField;

	protected string Text {
		set {
			inputField.text = value;
		}
	}

	protected virtual void Awake() {
		inputField = GetComponent<InputField>();
	}

	virtual public void OnPointerClick (PointerEventData eventData) {
		picker.OnSubmit += OnPickerSubmit;
		picker.Show();
	}

	/// <summary>
	/// The handler detaches itself, and overrides call this base first, so it is removed before
	/// they write the field text.
	/// </summary>
	protected virtual void OnPickerSubmit (Picker sender) {
		picker.OnSubmit -= OnPickerSubmit;
	}
}
