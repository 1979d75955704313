/*
 * Writes the number picker's submitted Value into the input field as text.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputFieldNumberPicker : InputFieldPicker<NumberPicker> {

	protected override void OnPickerSubmit (Picker sender) {
		base.OnPickerSubmit(sender);
		Text = picker.Value.ToString();
	}
}
