/*
 * Resets the date picker to today when the field is clicked, and on submit writes the chosen date
 * into the field using dateFormat.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputFieldDatePicker : InputFieldPicker<DatePicker> {

	[SerializeField]
	string dateFormat = "dd/MM/yyyy";

	public string DateFormat {
		set {
			dateFormat = value;
		}
	}

	/// <summary>
	/// The date is set before the base subscribes to submit and shows the picker.
	/// </summary>
	public override void OnPointerClick (PointerEventData eventData) {
		picker.Value = DateTime.Now;
		base.OnPointerClick(eventData);
	}

	protected override void OnPickerSubmit (Picker sender) {
		base.OnPickerSubmit(sender);
		Text = picker.Value.ToString(dateFormat);
	}
}
