/*
 * End-to-end tests of the mail phase, phase 2 of case 1, driven by Player commands on the started
 * game. Press finds controls by the end of their path in the screen listing, OpenPhaseTwo walks
 * from the menu through the case and phase selectors, and Toggles reads the measures' states in
 * screen order. The tests check that the phase unlocks after phase 1 and shows its text in the
 * chosen culture. They also check that ticks survive a Player.Reset and restart and score in the
 * header, and that the check button either explains a wrong choice or wins. Begin must come before
 * OpenPhaseTwo, since phase 2 stays disabled until phase 1 is marked completed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MailPhaseTests : GameTest {
	const string Mail = "main/Canvas/Screens/MailPhase/";
	/// <summary>
	/// Measure plus a number is the path of that numbered measurement copy.
	/// </summary>
	const string Measure = Mail + "Email/measurementPool/Measurement(Clone)#";

	static UserDataManager User {
		get { return DataLoader<UserDataManager, UserData>.GetInstance(); }
	}

	static void Click(string path) {
		// A command answers an empty string when it succeeds, so any error text fails the test and
		// shows in the message.
		Assert.Equal("", Player.Execute("click " + path));
	}

	/// <summary>Clicks the first control on screen whose path ends so.</summary>
	static void Press(string end) {
		// Each listing line starts with a kind word; only button and click lines are kept, and the
		// first nonempty word after the kind is the path, so First throws when nothing on screen
		// ends as asked.
		var paths = Player.Execute("screen").Split('\n').Select(l => l.Trim().Split(' ')).Where(w => w.Length > 1 && (w[0] == "button" || w[0] == "click"));
		Click(paths.Select(w => w.Skip(1).First(p => p.Length > 0)).First(p => p.EndsWith(end)));
	}

	/// <summary>Starts the game (accepting the form of a first start), with phase 1 of case 1 complete.</summary>
	static void Begin() {
		Program.Start();
		Press("Form/acceptButton");
		User.MarkAsCompleted(1, 1);
	}

	static void OpenPhaseTwo() {
		Press("Cases");
		Press("CaseItem(Clone)/button");
		Press("Phase2/button");
		Press("MailPhaseIntro/continueButton");
	}

	/// <summary>The measures' toggles as shown, "on" or "off" each.</summary>
	static string Toggles(string screen) {
		// The number suffix is optional, so an unnumbered copy is read too.
		return string.Join(" ", Regex.Matches(screen, @"Measurement\(Clone\)(?:#\d+)?: (on|off)").Cast<Match>().Select(m => m.Groups[1].Value));
	}

	/// <summary>An effect's source; its time is above zero once played (a short effect has ended when a command returns).</summary>
	static AudioSource Effect(string clip) {
		// Searches inactive children as well; First throws when no source plays a clip of that
		// name.
		return Player.Roots.First().GetComponentsInChildren<AudioSource>(true).First(s => s.clip.name == clip);
	}

	[Fact]
	public void PhaseTwoOpensAfterPhaseOneWithItsIntroThenTheEmailInTheCurrentCulture() {
		Program.Start();
		Press("Form/acceptButton");
		Press("Cases");
		Press("CaseItem(Clone)/button");
		// Before phase 1 is marked complete, phase 2 is listed disabled.
		Assert.Contains("Phase2/button (disabled)", Player.Execute("screen"));

		User.MarkAsCompleted(1, 1);
		// Leaving for home asks for confirmation; the culture is then set to en-GB, so the texts
		// below are English while the other tests see the default Spanish.
		Press("Header/homeButton");
		Press("ModalDialog/acceptButton");
		Press("settingsButton");
		Press("Settings/en-GB");
		Press("Settings/closeButton");
		Press("CaseItem(Clone)/button");
		Press("Phase2/button");
		var screen = Player.Execute("screen");
		Assert.Contains("MailPhaseIntro/content/case_phase_2_description: \"Choose the measures that will protect the victim.\"", screen);
		Assert.DoesNotContain("Measurement(Clone)", screen);

		Press("MailPhaseIntro/continueButton");
		screen = Player.Execute("screen");
		Assert.Contains("Email/email_to: \"To:\"", screen);
		Assert.Contains("Email/email_to_value: \"victim@example.org\"", screen);
		Assert.Contains("Email/email_subject_value: \"How to protect yourself\"", screen);
		Assert.Contains("Email/email_content_value: \"Hello. Having looked at what happened, we recommend that you:\"", screen);
		Assert.Contains("Measurement(Clone)#2: off \"Turn on two-step verification.\"", screen);
		Assert.Contains("Measurement(Clone)#6: off \"Change the desktop wallpaper.\"", screen);
		Assert.Equal("off off off off off off", Toggles(screen));
		Assert.Contains("checkButton \"Check\"", screen);
		var background = Player.Roots.First().GetComponentsInChildren<Image>(true).First(i => i.name == "background" && i.GetComponentInParent<UIMailPhase>());
		Assert.Equal("office_nerea", background.sprite.name);
		// The hex string becomes a ConfigDataParam, converted to Color for comparing with the
		// background tint.
		Color color = new ConfigDataParam("color", "#E8EEF4");
		Assert.Equal(color, background.color);

		Press("Header/helpButton");
		Assert.Contains("Tick the measures the victim should take", Player.Execute("screen"));
	}

	[Fact]
	public void ChosenMeasuresAreStoredSurviveARestartAndScoreInTheHeader() {
		Begin();
		OpenPhaseTwo();
		// Ticking measures 1 and 2 gives 20 and unticking 2 gives 10, so each of these adds 10.
		Click(Measure + 1);
		Click(Measure + 2);
		Assert.Contains("progressLabel: \"20\"", Player.Execute("screen"));
		Click(Measure + 2);
		var screen = Player.Execute("screen");
		Assert.Equal("on off off off off off", Toggles(screen));
		Assert.Contains("progressLabel: \"10\"", screen);

		// The restart skips Begin: the form isn't shown again and phase 1 stays complete, so the
		// ticks and score below come from saved data.
		Player.Reset();
		Program.Start();
		OpenPhaseTwo();
		screen = Player.Execute("screen");
		Assert.Equal("on off off off off off", Toggles(screen));
		Assert.Contains("progressLabel: \"10\"", screen);
	}

	[Fact]
	public void CheckSaysWhyWhenWrongAndWinsWithEveryCorrectMeasureAndNoIncorrectOne() {
		Begin();
		OpenPhaseTwo();
		// Ticking 1 to 4 fails the check with the wrong sound, and the phase stays incomplete.
		foreach (var n in new[] { 1, 2, 3, 4 }) Click(Measure + n);
		Click(Mail + "checkButton");
		Assert.True(Effect("wrong").time > 0);
		Assert.Contains("ModalCib/textLabel: \"Te falta alguna medida correcta o has marcado alguna incorrecta.\"", Player.Execute("screen"));
		Assert.False(User.IsCompleted(1, 2));

		Press("ModalCib/acceptButton");
		// Leaves 1, 2, 3 and 6 ticked, which the check accepts with the ok sound and a tip.
		Click(Measure + 4);
		Click(Measure + 6);
		Click(Mail + "checkButton");
		Assert.True(Effect("ok").time > 0);
		Assert.Contains("Contraseñas largas, únicas y con verificación en dos pasos", Player.Execute("screen"));

		Press("Tip/closeButton");
		// The won phase scores 30 in the case overview, and phase 3 is then enabled.
		Assert.Contains("CaseOverview/scoreLabel: \"30\"", Player.Execute("screen"));
		Press("CaseOverview/continueButton");
		var screen = Player.Execute("screen");
		Assert.Contains("PhaseSelector/Phase3/button", screen);
		Assert.DoesNotContain("Phase3/button (disabled)", screen);
	}
}
