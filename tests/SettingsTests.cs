/*
 * Tests for the settings screen. Each test starts the game, opens Settings and drives it with text
 * commands through Player.Execute. It then checks the printed screen dump or the controllers
 * directly. Most tests call Restart after making a change, so the later asserts read what was
 * saved rather than what is still in memory.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest {
	const string Screens = "main/Canvas/Screens/";
	const string Settings = Screens + "Settings/";

	/// <summary>
	/// The command must print nothing: Player.Execute returns an empty string on success, so any
	/// message it returns fails the test at the step that caused it.
	/// </summary>
	static void Do(string command) {
		Assert.Equal("", Player.Execute(command));
	}

	/// <summary>Starts the game past the form and opens the settings.</summary>
	static void OpenSettings() {
		Program.Start();
		// The form is only clicked through when the screen dump lists its accept button, so this
		// works both on a first start, where the form appears, and after Restart, where it may
		// not.
		if (Player.Execute("screen").Contains("Form/acceptButton")) Do("click " + Screens + "Form/acceptButton");
		Do("click " + Screens + "Header/settingsButton");
	}

	/// <summary>
	/// Player.Reset followed by a fresh start and reopening Settings shows whether a setting
	/// survived into the next session.
	/// </summary>
	static void Restart() {
		Player.Reset();
		OpenSettings();
	}

	static Text Label(string parent, string name) {
		// Searching with includeInactive true also finds labels on screens that are hidden. Names
		// such as Label or Title repeat across screens, so the parent name picks one; First throws
		// if no label matches.
		return Player.Roots.First().GetComponentsInChildren<Text>(true).First(t => t.name == name && t.transform.parent.name == parent);
	}

	[Fact]
	public void MusicAndEffectsSwitchTheAudioVolumesAndStaySo() {
		OpenSettings();
		Do("set " + Settings + "Music off");
		var screen = Player.Execute("screen");
		// A switch prints as its state, its label and its value text, so "off" must come with the
		// Spanish "No".
		Assert.Contains("Settings/Music: off \"Música\" \"No\"", screen);
		// The menu music keeps playing but at volume 0, so the switch mutes the sound rather than
		// stopping it.
		Assert.Contains("sound menu_music volume 0", screen);
		Do("set " + Settings + "Effects off");
		// No effect sound plays on its own here, so PlayOk is called directly to put an "ok" sound
		// in the dump whose volume can be checked.
		Controller<AppLogic>.GetInstance().PlayOk();
		screen = Player.Execute("screen");
		Assert.Contains("Settings/Effects: off \"Efectos\" \"No\"", screen);
		Assert.Contains("sound ok volume 0", screen);

		// After the restart the music must still be off; turning it back on must bring menu_music
		// to volume 1 without a further restart.
		Restart();
		screen = Player.Execute("screen");
		Assert.Contains("Settings/Music: off \"Música\" \"No\"", screen);
		Assert.Contains("sound menu_music volume 0", screen);
		Do("set " + Settings + "Music on");
		Assert.Contains("sound menu_music volume 1", Player.Execute("screen"));
	}

	[Fact]
	public void TheFontSizeResizesTheLabelsAndStaysSo() {
		OpenSettings();
		// The default size is 14 and "Grande" gives 16, checked on the open Settings title and on
		// the hidden Intro title.
		Assert.Equal(14, Label("Intro", "story_title").fontSize);
		Do("set " + Settings + "fontSizeDropdown Grande");
		Assert.Equal(16, Label("Intro", "story_title").fontSize);
		Assert.Equal(16, Label("Settings", "Title").fontSize);

		Restart();
		Assert.Contains("Settings/fontSizeDropdown: \"Grande\"", Player.Execute("screen"));
		// After the restart the dump reports size 16, and the form field label, which was never on
		// screen during the change, has been resized too.
		Assert.Contains("Intro/story_title: \"Oficina de Investigación Cibernética\" size 16", Player.Execute("screen"));
		Assert.Equal(16, Label("Intro", "story_title").fontSize);
		Assert.Equal(16, Label("form_field_01", "Label").fontSize);
	}

	[Fact]
	public void TheLanguageSwitchChangesEveryShownText() {
		OpenSettings();
		// Switching to en-GB must retranslate the header, the intro, the switch labels, the
		// dropdown options and the buttons.
		Do("click " + Settings + "en-GB");
		var screen = Player.Execute("screen");
		Assert.Contains("Header/mainMenHeaderButtonsContainer/Cases \"Cases\"", screen);
		Assert.Contains("Intro/story_title: \"Cyber Investigation Bureau\"", screen);
		Assert.Contains("Intro/leo/Position: \"Receptionist\"", screen);
		Assert.Contains("Settings/Music: on \"Music\"", screen);
		Assert.Contains("Settings/fontSizeDropdown: \"Small\"", screen);
		Assert.Contains("Settings/resetButton \"Reset game\"", screen);
		// No Spanish word may be left anywhere in the dump once English is chosen.
		Assert.DoesNotContain("Música", screen);

		// Switching back must restore the Spanish texts, including the dropdown option, which goes
		// from Small to Pequeño.
		Do("click " + Settings + "es-ES");
		screen = Player.Execute("screen");
		Assert.Contains("Intro/story_title: \"Oficina de Investigación Cibernética\"", screen);
		Assert.Contains("Settings/fontSizeDropdown: \"Pequeño\"", screen);
	}

	[Fact]
	public void ResetGameAsksThenDeletesProgressAndTutorialsAndReloadsTheCases() {
		OpenSettings();
		var user = DataLoader<UserDataManager, UserData>.GetInstance();
		// The case is set so the completion is recorded, then cleared with a null cast so the app
		// leaves the case before Settings is used.
		Controller<AppLogic>.GetInstance().SetCase(1);
		user.MarkAsCompleted(1, 1);
		// Setting this key stands in for a finished tutorial, which Tutorial.IsCompleted(1) must
		// later report as reset.
		Controller<SettingsController>.GetInstance().SetValue("tutorial_phase_1_completed", 1);
		Controller<AppLogic>.GetInstance().SetCase((CaseData)null);

		Do("click " + Settings + "resetButton");
		Assert.Contains("ModalDialog/textLabel: \"Se borrará todo tu progreso. ¿Seguro?\"", Player.Execute("screen"));
		// Cancelling the confirmation must leave the progress untouched, and the case list still
		// shows one of three phases done.
		Do("click " + Screens + "ModalDialog/cancelButton");
		Assert.True(user.IsCompleted(1, 1));

		Do("click " + Screens + "Header/mainMenHeaderButtonsContainer/Cases");
		Assert.Contains("CaseItem(Clone)/progressLabel: \"1/3\"", Player.Execute("screen"));
		Do("click " + Screens + "Header/settingsButton");
		Do("click " + Settings + "resetButton");
		// Accepting closes Settings, clears the phase completion and the tutorial flag, and the
		// case list no longer shows the saved progress.
		Do("click " + Screens + "ModalDialog/acceptButton");
		var screen = Player.Execute("screen");
		Assert.DoesNotContain("Screens/Settings", screen);
		Assert.False(user.IsCompleted(1, 1));
		Assert.False(Controller<Tutorial>.GetInstance().IsCompleted(1));
		Do("click " + Screens + "Header/mainMenHeaderButtonsContainer/Cases");
		Assert.DoesNotContain("progressLabel: \"1/3\"", Player.Execute("screen"));

		// After the restart the completion must still be gone, so the reset reached saved storage
		// and not only memory.
		Restart();
		Assert.False(DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(1, 1));
	}
}
