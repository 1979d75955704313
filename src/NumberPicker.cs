/*
 * Shows a float value limited by a Range and moved by previous and next buttons, raising the
 * picker's value-changed event on every set.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberPicker : Picker {

	[SerializeField, Space]
	Text valueText;
	[SerializeField]
	Button previousButton;
	[SerializeField]
	Button nextButton;

	float currentValue;

	[SerializeField, Space(order = 1), Header("Number Settings", order = 0)]
	Range range = new Range(0, 100);
	public Range Range {
		get {
			return range;
		}
		set {
			range = value;
		}
	}

	[SerializeField]
	float step = 1f;
	public float Step {
		get {
			return step;
		}
		set {
			step = value;
		}
	}
	public float Value {
		get {
			return currentValue;
		}
		set {
			currentValue = range.Limit(value);
			valueText.text = currentValue.ToString();
			CallValueChanged();
		}
	}

	protected override void Awake () {
		base.Awake();
		previousButton.onClick.AddListener(() => {
			// Steps down when the result equals Min or range.Contains accepts it; otherwise it
			// snaps to Min. For example, with Min 0, Value 0.5 and Step 1, the result is -0.5, and
			// unless Contains accepts that, the value becomes 0.
			if (range.Min == this.Value - step || range.Contains(Value - step, false)) {
				this.Value -= Step;
			} else {
				this.Value = range.Min;
			}
		});
		nextButton.onClick.AddListener(() => {
			if (range.Max == this.Value + step || range.Contains(Value + step, false)) {
				this.Value += Step;
			} else {
				this.Value = range.Max;
			}
		});
		// Starting at Min also fills valueText before the first click.
		Value = range.Min;
	}
}
