/*
 * Tests for starting the game, the first-run form, the header navigation, the case and phase
 * selectors, and saving progress. Each test drives the game through Player.Execute and the screen
 * dump. Some also call the controllers directly to set up or check state. Restart starts again on
 * the same config folder, and WinPhaseOne writes saved progress without playing, so a test can
 * check what a later start loads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	const string Screens = "main/Canvas/Screens/";

	/// <summary>
	/// Reads the user-data singleton fresh on each access, so after Restart it returns whatever
	/// instance the new start holds.
	/// </summary>
	static UserDataManager User {
		get { return DataLoader<UserDataManager, UserData>.GetInstance(); }
	}

	/// <summary>
	/// Fails the test on any text Player.Execute returns, since a command that succeeds prints
	/// nothing.
	/// </summary>
	static void Do(string command) {
		Assert.Equal("", Player.Execute(command));
	}

	/// <summary>Starts the game again on the same config folder, as a player starts it the next time.</summary>
	static void Restart() {
		Player.Reset();
		Program.Start();
	}

	/// <summary>Progress as phase 1 of case 1 leaves it when won: every object found, the phase completed.</summary>
	static void WinPhaseOne() {
		var data = Controller<AppLogic>.GetInstance().GetCase(1);
		// Case 1 is made current while its objects are added and the phase is marked, then cleared
		// with a null cast so no case is left open.
		Controller<AppLogic>.GetInstance().SetCase(data);
		foreach (var scene in data.PhaseOne.Scenes) {
			// Adding every interactive object of every phase-one scene gives the full score that
			// later reads as 32 karma and 1 gold.
			foreach (var item in scene.InteractiveObjects) User.AddInteractiveObject(scene, item);
		}
		User.MarkAsCompleted(1, 1);
		Controller<AppLogic>.GetInstance().SetCase((CaseData)null);
	}

	[Fact]
	public void StartLoadsTheDataAndShowsTheHeaderAndIntro() {
		// Console output is captured during Start so the test can fail on any "Error" or
		// "Exception" text that loading writes.
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try {
			Program.Start();
		} finally {
			Console.SetOut(console);
		}

		Assert.DoesNotContain("Error", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.True(Controller<AppLogic>.GetInstance().Loaded);
		// Two cases must load, with characters and suspects, before the header and intro are
		// checked.
		Assert.Equal(2, Controller<AppLogic>.GetInstance().Cases.Count);
		Assert.NotNull(Controller<AppLogic>.GetInstance().Characters);
		Assert.NotNull(Controller<AppLogic>.GetInstance().Suspects);
		var screen = Player.Execute("screen");
		Assert.Contains("window main/Canvas/Screens/Header", screen);
		Assert.Contains("Header/mainMenHeaderButtonsContainer/Cases \"Casos\"", screen);
		Assert.Contains("Intro/story_title: \"Oficina de Investigación Cibernética\"", screen);
		Assert.Contains("Intro/nerea/Name: \"Nerea\"", screen);
		Assert.Contains("Intro/leo/Position: \"Recepcionista\"", screen);
		Assert.DoesNotContain("Screens/Splash", screen);
		// The menu music plays at full volume after start, with no case music or effect sound yet.
		Assert.Contains("sound menu_music volume 1", screen);
		Assert.DoesNotContain("sound case_music", screen);
		Assert.DoesNotContain("sound ok", screen);
	}

	[Fact]
	public void TheFormShowsOnceKeepsItsAnswersAndTheNextStartPlaysTheTrailerOnce() {
		Program.Start();
		Assert.Contains("Form/form_field_01/Label: \"Nombre de detective\"", Player.Execute("screen"));
		// Filling the form covers a typed name and three pickers. The number picker is advanced
		// twice, which gives "2".
		Do("type " + Screens + "Form/form_field_01/Answer Ana");
		Do("click " + Screens + "Form/form_field_02/Answer");
		Do("click " + Screens + "Form/NumberPicker/nextButton");
		Do("click " + Screens + "Form/NumberPicker/nextButton");
		Do("click " + Screens + "Form/NumberPicker/submitButton");
		Do("click " + Screens + "Form/form_field_07/Answer");
		// One step of the hour gives the saved "1:0".
		Do("click " + Screens + "Form/TimePicker/nextHourButton");
		Do("click " + Screens + "Form/TimePicker/submitButton");
		Do("click " + Screens + "Form/form_field_03/Answer");
		// Day, month and year are each advanced once, so the expected answer is today plus one
		// day, then one month, then one year, in the same order as these AddDays, AddMonths and
		// AddYears calls, formatted dd/MM/yyyy.
		foreach (var element in new[] { "day", "month", "year" }) Do("click " + Screens + "Form/DatePicker/" + element + "Picker/nextButton");
		Do("click " + Screens + "Form/DatePicker/submitButton");
		var date = DateTime.Today.AddDays(1).AddMonths(1).AddYears(1);
		Assert.Contains("Form/form_field_03/Answer: \"" + date.ToString("dd/MM/yyyy") + "\"", Player.Execute("screen"));
		Assert.Contains("Form/form_field_02/Answer: \"2\"", Player.Execute("screen"));
		Do("click " + Screens + "Form/acceptButton");
		// Neither the form nor the trailer video may remain once the form is accepted on this
		// first start.
		Assert.DoesNotContain("Screens/Form", Player.Execute("screen"));
		Assert.DoesNotContain("Screens/Video", Player.Execute("screen"));

		// On the second start the form is gone, the trailer plays, and the answers are read back
		// from settings under their field names.
		Restart();
		var screen = Player.Execute("screen");
		Assert.DoesNotContain("Screens/Form", screen);
		Assert.Contains("window main/Canvas/Screens/Video", screen);
		Assert.Equal("Ana", Controller<SettingsController>.GetInstance().GetValue("form_field_01", ""));
		Assert.Equal("2", Controller<SettingsController>.GetInstance().GetValue("form_field_02", ""));
		Assert.Equal("1:0", Controller<SettingsController>.GetInstance().GetValue("form_field_07", ""));

		// On the third start neither the form nor the video shows and the game opens on the intro,
		// so the trailer plays only once.
		Restart();
		screen = Player.Execute("screen");
		Assert.DoesNotContain("Screens/Form", screen);
		Assert.DoesNotContain("Screens/Video", screen);
		Assert.Contains("window main/Canvas/Screens/Intro", screen);
	}

	[Fact]
	public void TheHeaderOpensIntroAndCasesAndCountsTheSavedProgress() {
		Program.Start();
		Do("click " + Screens + "Form/acceptButton");
		Do("click " + Screens + "Header/mainMenHeaderButtonsContainer/Cases");
		var screen = Player.Execute("screen");
		Assert.Contains("window main/Canvas/Screens/CaseSelector", screen);
		Assert.DoesNotContain("window main/Canvas/Screens/Intro", screen);
		// The Cases and Intro header buttons swap the two windows; only one of them is open at a
		// time.
		Do("click " + Screens + "Header/mainMenHeaderButtonsContainer/Intro");
		screen = Player.Execute("screen");
		Assert.Contains("window main/Canvas/Screens/Intro", screen);
		Assert.DoesNotContain("window main/Canvas/Screens/CaseSelector", screen);
		Assert.Contains("Header/karmaLabel: \"0\"", screen);

		// Saved progress is counted only at the next start here: 32 karma and one gold after
		// winning phase one.
		WinPhaseOne();
		Restart();
		screen = Player.Execute("screen");
		Assert.Contains("Header/karmaLabel: \"32\"", screen);
		Assert.Contains("Header/goldLabel: \"1\"", screen);
		Assert.Contains("Header/silverLabel: \"0\"", screen);
		Assert.Contains("Header/bronzeLabel: \"0\"", screen);
	}

	[Fact]
	public void CasesOpenTheirPhasesInOrderAndACompletedPhaseAsksBeforeAReplay() {
		Program.Start();
		Do("click " + Screens + "Form/acceptButton");
		Do("click " + Screens + "Intro/playButton");
		var screen = Player.Execute("screen");
		Assert.Contains("CaseItem(Clone)/titleLabel: \"Caso 1\"", screen);
		Assert.Contains("CaseItem(Clone)#2/nameLabel: \"El premio que no existía\"", screen);
		Do("click " + Screens + "CaseSelector/CasePool/container/CaseItem(Clone)#1/button");
		screen = Player.Execute("screen");
		Assert.Contains("PhaseSelector/mainTitle: \"Caso 1\"", screen);
		Assert.Contains("Phase1/button \"Fase 1\"", screen);
		// Before any win only Fase 1 is enabled, and later phases show a lock, with no tick or
		// shield.
		Assert.Contains("Phase2/button (disabled) \"Fase 2\"", screen);
		Assert.Contains("Phase3/button (disabled) \"Fase 3\"", screen);
		Assert.Contains("image  " + Screens + "PhaseSelector/Phase2/lockSprite", screen);
		Assert.DoesNotContain("tickSprite", screen);
		Assert.DoesNotContain("shield", screen);

		// Once phase one is won and the game restarted, the case reads 1/3, Fase 2 unlocks, and
		// Fase 1 shows a tick and a shield.
		WinPhaseOne();
		Restart();
		Do("click " + Screens + "Header/mainMenHeaderButtonsContainer/Cases");
		Assert.Contains("CaseItem(Clone)/progressLabel: \"1/3\"", Player.Execute("screen"));
		Do("click " + Screens + "CaseSelector/CasePool/container/CaseItem(Clone)#1/button");
		screen = Player.Execute("screen");
		Assert.Contains("Phase2/button \"Fase 2\"", screen);
		Assert.Contains("Phase3/button (disabled) \"Fase 3\"", screen);
		Assert.Contains("image  " + Screens + "PhaseSelector/Phase1/tickSprite", screen);
		Assert.Contains("image  " + Screens + "PhaseSelector/Phase1/shieldContainer/shield: #", screen);
		Assert.DoesNotContain("Phase2/tickSprite", screen);
		Assert.DoesNotContain("Phase2/lockSprite", screen);
		// Replaying a completed phase first opens a confirmation. Cancel stays on the selector,
		// and accept leaves it for the phase intro.
		Do("click " + Screens + "PhaseSelector/Phase1/button");
		Assert.Contains("ModalDialog/textLabel: \"", Player.Execute("screen"));
		Do("click " + Screens + "ModalDialog/cancelButton");
		screen = Player.Execute("screen");
		Assert.DoesNotContain("Screens/ModalDialog", screen);
		Assert.Contains("window main/Canvas/Screens/PhaseSelector", screen);
		Do("click " + Screens + "PhaseSelector/Phase1/button");
		Do("click " + Screens + "ModalDialog/acceptButton");
		screen = Player.Execute("screen");
		Assert.DoesNotContain("window main/Canvas/Screens/PhaseSelector", screen);
		Assert.Contains("ScenePhaseIntro/continueButton", screen);
	}

	[Fact]
	public void HomeAsksBeforeLeavingAPhaseACaseAndTheGameAndHelpShowsThePhaseHelp() {
		Program.Start();
		Do("click " + Screens + "Form/acceptButton");
		Do("click " + Screens + "Header/mainMenHeaderButtonsContainer/Cases");
		Do("click " + Screens + "CaseSelector/CasePool/container/CaseItem(Clone)#1/button");
		Do("click " + Screens + "PhaseSelector/Phase1/button");
		// Help opened inside a phase shows that phase's help text, and its close button removes
		// the Help screen.
		Do("click " + Screens + "Header/helpButton");
		Assert.Contains("Help/description: \"Mueve la escena con las flechas", Player.Execute("screen"));
		Do("click " + Screens + "Help/closeButton");
		Assert.DoesNotContain("Screens/Help", Player.Execute("screen"));

		// Each home press leaves one level, each after its own question: first the phase, which
		// clears CurrentPhase, then the case, which clears CurrentCase, then the game.
		Do("click " + Screens + "Header/homeButton");
		Assert.Contains("ModalDialog/textLabel: \"¿Quieres salir de esta fase?", Player.Execute("screen"));
		Do("click " + Screens + "ModalDialog/acceptButton");
		Assert.Contains("window main/Canvas/Screens/PhaseSelector", Player.Execute("screen"));
		Assert.Null(Controller<AppLogic>.GetInstance().CurrentPhase);

		Do("click " + Screens + "Header/homeButton");
		Assert.Contains("ModalDialog/textLabel: \"¿Quieres salir de este caso?\"", Player.Execute("screen"));
		Do("click " + Screens + "ModalDialog/acceptButton");
		Assert.Contains("window main/Canvas/Screens/CaseSelector", Player.Execute("screen"));
		Assert.Null(Controller<AppLogic>.GetInstance().CurrentCase);

		Do("click " + Screens + "Header/homeButton");
		Assert.Contains("ModalDialog/textLabel: \"¿Quieres salir del juego?\"", Player.Execute("screen"));
		// Cancelling the last question must not request a quit; accepting it must.
		Do("click " + Screens + "ModalDialog/cancelButton");
		Assert.False(Player.QuitRequested);
		Do("click " + Screens + "Header/homeButton");
		Do("click " + Screens + "ModalDialog/acceptButton");
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void ProgressIsSavedEncryptedAndRestoredOnTheNextStart() {
		Program.Start();
		WinPhaseOne();

		// The progress file must not contain a "<" character, so it is not stored as readable XML.
		// Only decrypting it with AppLogic.EncryptionPassword reveals its content.
		var file = Path.Combine(Application.persistentDataPath, "data.xml");
		var saved = File.ReadAllText(file);
		Assert.DoesNotContain("<", saved);
		Assert.Contains("office", Cryptography.Decrypt(saved, AppLogic.EncryptionPassword));

		// After the restart phase one is completed with score 32 and phase two is not, so the
		// decrypted file was loaded back.
		Restart();
		Assert.True(User.IsCompleted(1, 1));
		Assert.False(User.IsCompleted(1, 2));
		Assert.Equal(32f, User.GetPhaseScore(1, 1));
	}
}
