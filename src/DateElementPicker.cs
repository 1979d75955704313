using UnityEngine;
using UnityEngine.UI;

public class DateElementPicker : MonoBehaviour {

	public enum DatePickerType {
		Day,
		Month,
		Year
	}

	public delegate bool ValidDateChecker ();
	public delegate void ValueChangeHandler (DateElementPicker sender);

	public event ValueChangeHandler OnValueChanged;

	DatePicker datePicker;

	[SerializeField]
	DatePickerType type;
	public DatePickerType Type {
		get {
			return type;
		}
	}

	[SerializeField]
	Button prevButton;
	[SerializeField]
	Button nextButton;

	[SerializeField]
	Text label;
	public int Value {
		set {
			UpdateLabel(value);
		}
	}

	/*
	 * Initialize the UI elements and
	 * set up button events
	 */
	void Awake () {
		datePicker = GetComponentInParent<DatePicker>();
		prevButton.onClick.AddListener(OnPrevClick);
		nextButton.onClick.AddListener(OnNextClick);
	}

	/*
	 * Update the time value
	 */
	void OnPrevClick () {
		UpdateValue(-1);
	}

	void UpdateValue (int diff) {
		switch (type) {
		case DatePickerType.Day:
			datePicker.Value = datePicker.Value.AddDays(diff);
			UpdateLabel(datePicker.Value.Day);
			break;
		case DatePickerType.Month:
			datePicker.Value = datePicker.Value.AddMonths(diff);
			UpdateLabel(datePicker.Value.Month);
			break;
		case DatePickerType.Year:
			datePicker.Value = datePicker.Value.AddYears(diff);
			UpdateLabel(datePicker.Value.Year);
			break;
		}
		CallValueChangeHandler();
	}

	void OnNextClick () {
		UpdateValue(1);
	}

	/*
	 * Update the UI after selecting a new time value
	 */
	void UpdateLabel (int value) {
		label.text = value.ToString();
	}

	/*
	 * Make sure the values are within range,
	 * else disable the corresponding buttons
	 */
	public void CheckButtons () {
		prevButton.interactable = datePicker.Value.Date > datePicker.MinDate;
		nextButton.interactable = datePicker.Value.Date < datePicker.MaxDate;
	}

	/*
	 * Call handlers for value change
	 */
	void CallValueChangeHandler () {
		if (OnValueChanged != null) {
			OnValueChanged(this);
		}
	}
}
