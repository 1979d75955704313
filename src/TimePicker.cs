/*
 * A picker of hour and minute, each shown as two digits and stepped by its own pair of buttons;
 * every change clamps the value and notifies through the Picker base.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimePicker : Picker {

	[SerializeField, Space]
	Text hourText;
	[SerializeField]
	Button previousHourButton;
	[SerializeField]
	Button nextHourButton;
	[SerializeField]
	Text minuteText;
	[SerializeField]
	Button previousMinuteButton;
	[SerializeField]
	Button nextMinuteButton;

	int hour;
	public int Hour {
		get {
			return hour;
		}
		set {
			// Clamps instead of wrapping: Hour-- at 0 stays 0, yet CallValueChanged still fires.
			hour = Mathf.Clamp(value, 0, 23);
			hourText.text = hour.ToString("00");
			CallValueChanged();
		}
	}

	int minute;
	public int Minute {
		get {
			return minute;
		}
		set {
			minute = Mathf.Clamp(value, 0, 59);
			minuteText.text = minute.ToString("00");
			CallValueChanged();
		}
	}

	protected override void Awake () {
		base.Awake();
		previousHourButton.onClick.AddListener(() => Hour--);
		nextHourButton.onClick.AddListener(() => Hour++);
		previousMinuteButton.onClick.AddListener(() => Minute--);
		nextMinuteButton.onClick.AddListener(() => Minute++);
		// Setting both after wiring the listeners fills the texts and raises CallValueChanged
		// twice.
		Hour = 0;
		Minute = 0;
	}
}
