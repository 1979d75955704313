/*
 * On submit, fills the input field with the picker's Hour and Minute joined by a colon, with no
 * format specifier.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputFieldTimePicker : InputFieldPicker<TimePicker> {

	protected override void OnPickerSubmit (Picker sender) {
		base.OnPickerSubmit(sender);
		Text = string.Format("{0}:{1}", picker.Hour, picker.Minute);
	}
}
