// Issue 8, item 6: the pickers and the input fields that open them, tab order, forwarded events and
// buttons that tint several graphics.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PickerTests : GameTest {
	/// <summary>
	/// Root of every picker, input and button a test builds; tests activate it with SetActive(true)
	/// only after all their components and fields are in place.
	/// </summary>
	readonly GameObject canvas;

	public PickerTests() {
		canvas = Kit.Node("Canvas", null, false);
		// The EventSystem gives clicks and tab focus a current event system, and the tab test
		// reads the selection from EventSystem.current.
		canvas.AddComponent<EventSystem>();
	}

	/// <summary>
	/// Builds the picker on a new child of the canvas; fields are name and value pairs handed to
	/// Program.Set.
	/// </summary>
	T Picker<T>(string name, params object[] fields) where T : Picker {
		return Picker<T>(Kit.Node(name, canvas.transform), fields);
	}

	/// <summary>
	/// Adds a CanvasGroup first, then the picker with its fields set, then runs
	/// Player.FillReferences on it. The date test calls this overload directly because its node
	/// already holds the day, month and year elements.
	/// </summary>
	static T Picker<T>(GameObject go, params object[] fields) where T : Picker {
		go.AddComponent<CanvasGroup>();
		var picker = Program.Set(go.AddComponent<T>(), fields);
		Player.FillReferences(picker);
		return picker;
	}

	/// <summary>
	/// Creates an InputField under the canvas and links a TField to the picker through its "picker"
	/// field; clicking this input is what opens the picker in these tests.
	/// </summary>
	InputField Input<TField, TPicker>(string name, TPicker picker) where TField : InputFieldPicker<TPicker> where TPicker : Picker {
		var input = Kit.Node(name, canvas.transform).AddComponent<InputField>();
		Program.Set(input.gameObject.AddComponent<TField>(), "picker", picker);
		return input;
	}

	static void Click(string path) {
		// Fails the test unless the click command answers with an empty reply.
		Assert.Equal("", Player.Execute("click Canvas/" + path));
	}

	/// <summary>
	/// Reads the text of the Text component held in the owner's named field.
	/// </summary>
	static string Label(Component owner, string field) {
		return Program.Get<Text>(owner, field).text;
	}

	/// <summary>
	/// Range 0..10 with step 3: three nexts give 0, 3, 6, 9, and a fourth would reach 12 and is
	/// held at 10. Setting 1 and stepping back gives -2, held at 0, and setting 50 gives 10. The
	/// picker starts hidden, opens from its input, and its submit closes it and writes the value
	/// into the input.
	/// </summary>
	[Fact]
	public void NumberPicker_StepsWithinItsRangeAndFillsItsInputField() {
		var picker = Picker<NumberPicker>("Number", "range", new Range(0, 10), "step", 3f);
		InputField input = Input<InputFieldNumberPicker, NumberPicker>("Amount", picker);
		canvas.SetActive(true);
		Player.Frame();
		Assert.Equal("0", Label(picker, "valueText"));
		Assert.False(picker.gameObject.activeSelf);

		Click("Amount");
		Assert.True(picker.Window.IsVisible);
		Click("Number/nextButton");
		Click("Number/nextButton");
		Click("Number/nextButton");
		Assert.Equal(9, picker.Value);
		Click("Number/nextButton");
		Assert.Equal("10", Label(picker, "valueText"));
		picker.Value = 1;
		Click("Number/previousButton");
		Assert.Equal(0, picker.Value);
		picker.Value = 50;
		Assert.Equal(10, picker.Value);

		Click("Number/submitButton");
		Assert.False(picker.Window.IsVisible);
		Assert.Equal("10", input.text);
	}

	DateElementPicker Element(GameObject picker, string name, DateElementPicker.DatePickerType type) {
		var element = Program.Set(Kit.Node(name, picker.transform).AddComponent<DateElementPicker>(), "type", type);
		Player.FillReferences(element);
		return element;
	}

	/// <summary>
	/// Dates are held between MinDate and MaxDate. The test expects the opened picker to show
	/// 31/12/2001 with day next disabled, since one more day passes the maximum. From 31 January,
	/// next month lands on 28 February because 2001 is not a leap year, and 1999-05-05 is raised to
	/// 1 January 2001. Submit writes the date as dd/MM/yyyy.
	/// </summary>
	[Fact]
	public void DatePicker_KeepsWithinItsDatesClampsTheDayAndFillsItsInputField() {
		var go = Kit.Node("Date", canvas.transform);
		DateElementPicker day = Element(go, "Day", DateElementPicker.DatePickerType.Day), month = Element(go, "Month", DateElementPicker.DatePickerType.Month);
		var picker = Picker<DatePicker>(go, "dayPicker", day, "monthPicker", month, "yearPicker", Element(go, "Year", DateElementPicker.DatePickerType.Year));
		InputField input = Input<InputFieldDatePicker, DatePicker>("Birthday", picker);
		canvas.SetActive(true);
		Player.Frame();
		picker.MinDate = new DateTime(2001, 1, 1);
		picker.MaxDate = new DateTime(2001, 12, 31);

		Click("Birthday");
		Assert.Equal(new DateTime(2001, 12, 31), picker.Value);
		Assert.Equal(new[] { "31", "12", "2001" }, new[] { Label(day, "label"), Label(month, "label"), Label(Program.Get<Component>(picker, "yearPicker"), "label") });
		Assert.False(Program.Get<Button>(day, "nextButton").interactable);
		Assert.True(Program.Get<Button>(day, "prevButton").interactable);
		Click("Date/Day/prevButton");
		Assert.Equal(new DateTime(2001, 12, 30), picker.Value);
		Assert.True(picker.ValidateMinDate() && picker.ValidateMaxDate());

		picker.Value = new DateTime(2001, 1, 31);
		Click("Date/Month/nextButton");
		Assert.Equal(new DateTime(2001, 2, 28), picker.Value);
		Assert.Equal("28", Label(day, "label"));
		picker.Value = new DateTime(1999, 5, 5);
		Assert.Equal(new DateTime(2001, 1, 1), picker.Value);
		picker.Value = new DateTime(2001, 2, 28);

		Click("Date/submitButton");
		Assert.Equal("28/02/2001", input.text);
	}

	/// <summary>
	/// Hours are held within 0..23: stepping back from the opening hour shows 00, and setting 30
	/// shows 23. The input receives "23:1", the minute unpadded. Clicking the picker's own node
	/// keeps it open; only its background cancels and raises OnCancel, which a submit does not.
	/// </summary>
	[Fact]
	public void TimePicker_ClampsItsHoursAndMinutesAndCancelsOnTheBackground() {
		var picker = Picker<TimePicker>("Time", "cancelable", true);
		InputField input = Input<InputFieldTimePicker, TimePicker>("Hour", picker);
		bool canceled = false;
		picker.OnCancel += p => canceled = true;
		canvas.SetActive(true);
		Player.Frame();

		Click("Hour");
		Click("Time/previousHourButton");
		Assert.Equal("00", Label(picker, "hourText"));
		Click("Time/nextMinuteButton");
		picker.Hour = 30;
		Assert.Equal("23", Label(picker, "hourText"));
		Click("Time/submitButton");
		Assert.Equal("23:1", input.text);
		Assert.False(canceled);

		Click("Hour");
		Click("Time");
		Assert.True(picker.Window.IsVisible);
		Click("Time/background");
		Assert.False(picker.Window.IsVisible);
		Assert.True(canceled);
	}

	/// <summary>
	/// Inputs are built in tab order 1, 0, 2, so inputs[1] is Input0, where the focus starts. Tab
	/// goes 0 to 1 to 2; before the third press the selected Input2 is destroyed, so the focus
	/// wraps to Input0, then moves to Input1, and with Input2 gone wraps again to Input0. All three
	/// share one group name.
	/// </summary>
	[Fact]
	public void UIInputSelectOnTab_MovesTheFocusToTheNextInputAndWraps() {
		var inputs = new List<InputField>();
		foreach (int index in new[] { 1, 0, 2 }) {
			var input = Kit.Node("Input" + index, canvas.transform).AddComponent<InputField>();
			Program.Set(input.gameObject.AddComponent<UIInputSelectOnTab>(), "tabIndex", index, "groupName", ConfigFolder);
			inputs.Add(input);
		}
		canvas.SetActive(true);
		inputs[1].ActivateInputField();
		Player.Frame();
		foreach (string expected in new[] { "Input1", "Input2", "Input0", "Input1", "Input0" }) {
			if (expected == "Input0") UnityEngine.Object.Destroy(inputs[2].gameObject);
			Kit.Press(KeyCode.Tab);
			Player.Frame();
			Player.Frame();
			Assert.Equal(expected, EventSystem.current.currentSelectedGameObject.name);
		}
	}

	/// <summary>
	/// Sender forwards clicks to Receiver, whose UIButtonActivate toggles Lamp, and pointer enter
	/// to Other, which toggles Hover. After one click the lamp is off and Hover still on. Once the
	/// click trigger is removed from Receiver, a second click leaves the lamp off.
	/// </summary>
	[Fact]
	public void UIForwardEvents_PassesClicksOnToItsTargetsUntilRemoved() {
		var lamp = Kit.Node("Lamp", canvas.transform);
		var receiver = Kit.Node("Receiver", canvas.transform);
		Program.Set(receiver.AddComponent<UIButtonActivate>(), "target", lamp, "toggleMode", true);
		var element = new UIForwardEvents.TargetElement(receiver);
		element.Triggers.Add(EventTriggerType.PointerClick);
		var hover = Kit.Node("Hover", canvas.transform);
		var other = new UIForwardEvents.TargetElement(Program.Set(Kit.Node("Other", canvas.transform).AddComponent<UIButtonActivate>(), "target", hover, "toggleMode", true).gameObject);
		other.Triggers.Add(EventTriggerType.PointerEnter);
		var forward = Program.Set(Kit.Node("Sender", canvas.transform).AddComponent<UIForwardEvents>(), "targets", new List<UIForwardEvents.TargetElement> { element, other });
		canvas.SetActive(true);
		Player.Frame();

		Click("Sender");
		Assert.False(lamp.activeSelf);
		Assert.True(hover.activeSelf);
		forward.RemoveTrigger(receiver, EventTriggerType.PointerClick);
		Click("Sender");
		Assert.False(lamp.activeSelf);
	}

	/// <summary>
	/// Records the colour a transition asks for instead of fading to it, so the test can read the
	/// requested tint directly.
	/// </summary>
	public class TintedImage : Image {
		public Color Tint;
		public override void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			Tint = targetColor;
		}
	}

	/// <summary>
	/// Disabling the button must tint both graphics in targetGraphics with colors.disabledColor,
	/// not only targetGraphic. Turning GraphicsRaycastTarget off clears raycastTarget on each of
	/// them.
	/// </summary>
	[Fact]
	public void MultiTargetButton_TintsEveryTargetGraphic() {
		var button = Kit.Node("Button", canvas.transform).AddComponent<MultiTargetButton>();
		TintedImage first = Kit.Node("Icon", button.transform).AddComponent<TintedImage>(), second = Kit.Node("Frame", button.transform).AddComponent<TintedImage>();
		Program.Set(button, "targetGraphics", new Graphic[] { first, second });
		button.targetGraphic = first;
		canvas.SetActive(true);
		Player.Frame();

		button.interactable = false;
		Player.RunSeconds(0.2f);
		Color disabled = button.colors.disabledColor;
		Assert.Equal(disabled, first.Tint);
		Assert.Equal(disabled, second.Tint);
		button.GraphicsRaycastTarget = false;
		Assert.False(first.raycastTarget || second.raycastTarget);
	}
}
