/*
 * Holds the selected date for a picker window and mirrors its year, month and day into three
 * DateElementPicker children. Setting Value drops the time of day, pushes the parts to the child
 * labels, clamps the date to the MinDate–MaxDate span and raises the value-changed event. A change
 * reported by any child re-runs the button checks of all three children, since one step can move
 * the date towards either limit.
 */
using System;
using UnityEngine;

public class DatePicker : Picker {

	[SerializeField, Space]
	DateElementPicker dayPicker;
	protected int Day {
		set {
			dayPicker.Value = value;
		}
	}

	[SerializeField]
	DateElementPicker monthPicker;
	protected int Month {
		set {
			monthPicker.Value = value;
		}
	}

	[SerializeField]
	DateElementPicker yearPicker;
	protected int Year {
		set {
			yearPicker.Value = value;
		}
	}

	DateTime value;
	public DateTime Value {
		get {
			return value;
		}
		set {
			this.value = value.Date;
			Year = this.value.Year;
			Month = this.value.Month;
			Day = this.value.Day;

			// Clamping reassigns Value, so the setter runs again with the limit date, updates the
			// labels and raises the event there; the outer call then raises it once more.
			if (Value.Date < MinDate.Date) {
				Value = MinDate;
			} else if (Value.Date > MaxDate.Date) {
				Value = MaxDate;
			}
			CallValueChanged();
		}
	}

	/// <summary>
	/// The default includes the current time of day; the comparisons in this class use .Date, so
	/// only the calendar day counts.
	/// </summary>
	DateTime minDate = DateTime.Now;
	public DateTime MinDate {
		get {
			return minDate;
		}
		set {
			minDate = value;
		}
	}

	DateTime maxDate = DateTime.Now.AddYears(100);
	public DateTime MaxDate {
		get {
			return maxDate;
		}
		set {
			maxDate = value;
		}
	}

	protected override void Awake () {
		base.Awake();
		yearPicker.OnValueChanged += onPickerValueUpdate;
		monthPicker.OnValueChanged += onPickerValueUpdate;
		dayPicker.OnValueChanged += onPickerValueUpdate;
	}

	void onPickerValueUpdate (DateElementPicker sender) {
		CheckButtons();
	}

	public bool ValidateMinDate () {
		return Value.Date >= MinDate.Date;
	}

	public bool ValidateMaxDate () {
		return Value.Date <= MaxDate.Date;
	}

	public override void Show () {
		base.Show();
		Value = DateTime.Now;
		CheckButtons();
	}

	void CheckButtons () {
		dayPicker.CheckButtons();
		monthPicker.CheckButtons();
		yearPicker.CheckButtons();
	}
}
