// Issue 8, item 7: the settings widgets, texts that follow culture and font size, and the text fader.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : GameTest {
	/// <summary>
	/// Parent of every widget a test adds; each test activates it only after its widgets are
	/// created and configured.
	/// </summary>
	readonly GameObject canvas;

	public WidgetTests() {
		canvas = Kit.Node("Canvas", null, false);
		canvas.AddComponent<EventSystem>();
	}

	/// <summary>
	/// Creates a child of the canvas called name through Kit.Add, passing fields as alternating
	/// field-name and value pairs, then has Player.FillReferences fill the component's references
	/// before it is returned.
	/// </summary>
	T Add<T>(string name, params object[] fields) where T : Component {
		var component = Kit.Add<T>(name, canvas.transform, fields);
		Player.FillReferences(component);
		return component;
	}

	/// <summary>
	/// Runs a Player command and fails the test unless Player.Execute returns an empty string.
	/// </summary>
	static void Do(string command) {
		Assert.Equal("", Player.Execute(command));
	}

	[Fact]
	public void SliderDropdownAndInputSettings_ShowTheStoredValueAndStoreChanges() {
		// The stored values are written before the widgets exist, so the first frame shows 0.25
		// and "Ana" instead of the defaults 1 and empty.
		Kit.Loaders();
		var settings = SettingsController.GetInstance();
		settings.SetValue("volume", 0.25f);
		settings.SetValue("name", "Ana");
		Add<UISliderSetting>("Volume", "id", "volume", "defaultValue", 1f);
		var size = Add<UIDropdownSetting>("Size", "id", "size", "defaultValue", 1);
		// The three options make "big" index 2; "size" was never stored, so the dropdown starts at
		// defaultValue 1.
		size.GetComponent<Dropdown>().options = new List<Dropdown.OptionData> { new Dropdown.OptionData("small"), new Dropdown.OptionData("medium"), new Dropdown.OptionData("big") };
		var name = Add<UIInputFieldSetting>("Name", "id", "name", "defaultValue", "");
		canvas.SetActive(true);
		Player.Frame();
		Assert.Equal(0.25f, canvas.GetComponentInChildren<Slider>().value);
		Assert.Equal(1, size.Value);
		Assert.Equal("Ana", name.GetComponent<InputField>().text);

		// Commands address widgets by their path under the canvas, and the dropdown is set by
		// option label, so "big" is stored as index 2.
		Do("set Canvas/Volume 0.75");
		Do("set Canvas/Size big");
		Do("type Canvas/Name Luis");
		Assert.Equal(0.75f, settings.GetValue("volume", 0f));
		Assert.Equal(2, settings.GetValue("size", 0));
		Assert.Equal("Luis", name.Value);
	}

	[Fact]
	public void LocaleTexts_FollowTheCultureWithTheirCaseAffixesObjectsAndFade() {
		// The culture loaded here is Spanish, as the first frame's "[SÍ]" and "No" show.
		LocaleManager locale = Kit.Loaders();
		// The prefix, suffix and upper case wrap the translated text, so ui_on in en-GB becomes
		// "[ON]".
		var title = Add<I18nUILocaleText>("Title", "textId", R.Locale.ui_on, "preffix", "[", "suffix", "]", "textCase", I18nUILocaleBase.Case.Upper);
		var status = Add<I18nUILocaleAnimatedText>("Status", "textId", R.Locale.ui_off);
		GameObject es = Kit.Node("Flag es", canvas.transform), en = Kit.Node("Flag en", canvas.transform);
		// Game objects and cultures are paired by position, and only the object whose culture is
		// current stays active.
		var flags = Add<I18nLocaleGameObject>("Flags", "gameObjects", new List<GameObject> { es, en }, "cultureNames", new List<CultureData> { new CultureData("es-ES"), new CultureData("en-GB") });
		canvas.SetActive(true);
		Player.Frame();
		Text titleText = title.GetComponent<Text>(), statusText = status.GetComponent<Text>();
		Assert.Equal("[SÍ]", titleText.text);
		Assert.Equal("No", statusText.text);
		Assert.True(es.activeSelf && !en.activeSelf);

		// The title and flags have switched within one second; the animated status already shows
		// "Off" then, but only after another 0.6 seconds is its alpha checked as back at 1.
		locale.CurrentCulture = new CultureInfo("en-GB");
		Player.RunSeconds(1f);
		Assert.Equal("[ON]", titleText.text);
		Assert.True(en.activeSelf && !es.activeSelf);
		Assert.Equal("Off", statusText.text);
		Player.RunSeconds(0.6f);
		Assert.Equal(1f, statusText.color.a);

		// Changing the text id updates the text at once, with no frame run, and still applies the
		// case and affixes.
		title.ChangePopupId("ui/cancel");
		Assert.Equal("[CANCEL]", titleText.text);
		// Disabling the component deactivates the flag that was active.
		flags.enabled = false;
		Assert.False(en.activeSelf);
	}

	[Fact]
	public void UITextFader_FadesOutSwapsTheTextAndFadesBackIn() {
		LocaleManager locale = Kit.Loaders();
		// The custom text has no text id; Init gives it per-culture strings and shows the current
		// culture's string at once.
		var custom = Add<I18nUICustomAnimatedText>("Greeting");
		canvas.SetActive(true);
		var greeting = new I18nBaseString();
		greeting["es-ES"] = "Hola";
		greeting["en-GB"] = "Hello";
		custom.Init(greeting);
		Text text = custom.GetComponent<Text>();
		Assert.Equal("Hola", text.text);

		// Timeline: at 0.5 s the old text is still shown and fading, by 0.9 s it has swapped, and
		// by 1.6 s alpha is back to 1.
		locale.CurrentCulture = new CultureInfo("en-GB");
		Player.RunSeconds(0.5f);
		Assert.Equal("Hola", text.text);
		Assert.InRange(text.color.a, 0.1f, 0.9f);
		Player.RunSeconds(0.4f);
		Assert.Equal("Hello", text.text);
		Player.RunSeconds(0.7f);
		Assert.Equal(1f, text.color.a);

		// "A" and "B" are set back to back and "C" 0.2 s later, yet after 1.6 s only the last
		// value shows at full alpha.
		var fader = new UITextFader(text);
		fader.Text = "A";
		fader.Text = "B";
		Player.RunSeconds(0.2f);
		fader.Text = "C";
		Player.RunSeconds(1.4f);
		Assert.Equal("C", text.text);
		Assert.Equal(1f, text.color.a);
		// Once the widget is destroyed, a culture change no longer rewrites its text, which keeps
		// "C".
		Object.Destroy(custom.gameObject);
		Player.Frame();
		locale.CurrentCulture = new CultureInfo("es-ES");
		Player.RunSeconds(1.6f);
		Assert.Equal("C", text.text);
	}

	[Fact]
	public void AccessibleText_GrowsWithinItsRangeAndSizesBestFitTexts() {
		Kit.Loaders();
		var text = Add<Text>("Story");
		text.fontSize = 20;
		text.resizeTextForBestFit = true;
		text.gameObject.AddComponent<AccessibleText>();
		canvas.SetActive(true);
		Player.Frame();

		// Asking for 5 stores 2 and gives 22 from the base 20, so the request is held within a
		// range, and the best-fit maximum follows the font size.
		AccessibilityController.GetInstance().FontSizeUnitsIncrement = 5;
		Assert.Equal(22, text.fontSize);
		Assert.Equal(22, text.resizeTextMaxSize);
		Assert.Equal(2, SettingsController.GetInstance().GetValue(AccessibilityController.fontSizeUnitsIncrementKey, 0));
		// Going back to 0 restores the base size of 20.
		AccessibilityController.GetInstance().FontSizeUnitsIncrement = 0;
		Assert.Equal(20, text.fontSize);
		// A destroyed text no longer follows later changes to the increment.
		Object.Destroy(text.gameObject);
		Player.Frame();
		AccessibilityController.GetInstance().FontSizeUnitsIncrement = 5;
		Assert.Equal(20, text.fontSize);
	}

	[Fact]
	public void CharacterInfo_ShowsTheCharacterOnceTheGameHasLoadedAndFollowsTheCulture() {
		// The label is first checked only after Program.Start; culture index 0 shows the Spanish
		// text and index 1 the English one.
		var info = Add<CharacterInfo>("MaxPosition", "id", "max", "component", CharacterInfo.Component.Position);
		canvas.SetActive(true);
		Program.Start();
		Text label = info.GetComponent<Text>();
		Assert.Equal("Detective jefe", label.text);
		LocaleManager.GetInstance().CurrentCultureIndex = 1;
		Assert.Equal("Chief detective", label.text);
		// After the object is destroyed, switching back to culture 0 leaves the English text in
		// place.
		Object.Destroy(info.gameObject);
		Player.Frame();
		LocaleManager.GetInstance().CurrentCultureIndex = 0;
		Assert.Equal("Chief detective", label.text);
	}
}
