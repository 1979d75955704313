/*
 * Plays case 1, phase 1 through Player.Execute's text commands and checks the dump returned by the
 * "screen" command, which holds lines for windows, buttons (marked " (disabled)" when off),
 * sounds, and labels with their text. Tests cover the first-run tutorial, scrolling and doors,
 * found objects, tips, winning with sharing, and replay. The last tests call UserDataManager
 * directly to check scores, shields and hints, read through the UserData property. Each test
 * begins with Program.Start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScenePhaseTests : GameTest {
	const string Screens = "main/Canvas/Screens/";
	const string Office = Screens + "ScenePhase/office/";
	const string Reception = Screens + "ScenePhase/reception/";

	/// <summary>
	/// The verb is the text up to and including the first space. Every verb except "wait " gets
	/// Screens placed before its target: "click Form/acceptButton" runs "click
	/// main/Canvas/Screens/Form/acceptButton", while "wait 3" runs as written. Each command must
	/// answer with an empty reply.
	/// </summary>
	static void Run(params string[] commands) {
		foreach (var command in commands) {
			var verb = command.Substring(0, command.IndexOf(' ') + 1);
			Assert.Equal("", Player.Execute(verb == "wait " ? command : verb + Screens + command.Substring(verb.Length)));
		}
	}

	static string Screen() {
		return Player.Execute("screen");
	}

	static UserDataManager UserData {
		get { return DataLoader<UserDataManager, UserData>.GetInstance(); }
	}

	/// <summary>Starts the game and chooses case 1, then phase 1 (the form shows on a first start only).</summary>
	static void OpenPhaseOne() {
		Program.Start();
		if (Screen().Contains("window " + Screens + "Form")) Run("click Form/acceptButton");
		Run("click Header/mainMenHeaderButtonsContainer/Cases", "click CaseSelector/CasePool/container/CaseItem(Clone)#1/button", "click PhaseSelector/Phase1/button");
	}

	/// <summary>The phase-1 tutorial from the intro's continue to its end, in the reception.</summary>
	static void PlayTutorial() {
		Run("click ScenePhaseIntro/continueButton", "hold ScenePhase/arrowRight 1", "click ScenePhase/office/computer",
			"click ModalMax/acceptButton", "click ScenePhase/office/2", "click ModalMax/acceptButton");
	}

	/// <summary>
	/// Horizontal position of a scene's RectTransform, which the arrows, keys and drag move.
	/// </summary>
	static float SceneX(string id) {
		return ((RectTransform)InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene(id).transform).anchoredPosition.x;
	}

	/// <summary>
	/// After the intro, the computer stays disabled until the right arrow has been held, and the
	/// phone is disabled while the computer is the step. Finding the computer sets progress to 10.
	/// Re-entering the phase after confirming skips the tutorial and leaves the phone enabled, and
	/// the settings reset clears the tutorial's completion.
	/// </summary>
	[Fact]
	public void TheFirstRunPlaysTheTutorialStepByStepAndLaterRunsSkipIt() {
		OpenPhaseOne();
		var screen = Screen();
		Assert.Contains("window " + Screens + "ScenePhaseIntro", screen);
		Assert.Contains("button " + Office + "computer (disabled)", screen);
		Assert.Contains("sound office", screen);

		Run("click ScenePhaseIntro/continueButton");
		Assert.Contains("ModalMax/textLabel: \"Usa las flechas o arrastra la escena para mirar a los lados.\"", Screen());
		Run("hold ScenePhase/arrowRight 1");
		screen = Screen();
		Assert.Contains("ModalMax/textLabel: \"Pulsa sobre el ordenador para examinarlo.\"", screen);
		// The trailing \n ends the dump line, so this matches only the enabled computer, not one
		// followed by " (disabled)".
		Assert.Contains("button " + Office + "computer\n", screen);
		Assert.Contains("button " + Office + "phone (disabled)", screen);
		Run("click ScenePhase/office/computer");
		screen = Screen();
		Assert.Contains("ModalMax/textLabel: \"Aquí ves lo grave que es el fallo, y en el chat lo que cuentan los testigos.\"", screen);
		Assert.Contains("Vulnerability/container/levelLabel: \"Alta\"", screen);
		Assert.Contains("Chat/container/ChatMessage(Clone)/textLabel: \"Apunté la contraseña en un pósit para no olvidarla.\"", screen);
		Run("click ModalMax/acceptButton");
		screen = Screen();
		Assert.Contains("ModalMax/textLabel: \"Las puertas llevan a otras salas. Pulsa la puerta.\"", screen);
		Assert.Contains("main/Tutorial/door/doorLabel: \"Recepción\"", screen);
		Assert.DoesNotContain("window " + Screens + "Chat", screen);
		Run("click ScenePhase/office/2");
		Assert.Contains("ModalMax/textLabel: \"¡Bien! Ahora encuentra tú los demás fallos.\"", Screen());
		Run("click ModalMax/acceptButton");
		screen = Screen();
		Assert.DoesNotContain("window " + Screens + "ModalMax", screen);
		Assert.Contains("button " + Screens + "TipSelector/button \"Consejos\"", screen);
		Assert.Contains("Header/progressContainer/progressLabel: \"10\"", screen);
		Assert.Contains("button " + Reception + "router\n", screen);

		Run("click Header/homeButton", "click ModalDialog/acceptButton", "click PhaseSelector/Phase1/button", "click ScenePhaseIntro/continueButton");
		screen = Screen();
		Assert.DoesNotContain("window " + Screens + "ModalMax", screen);
		Assert.Contains("button " + Office + "phone\n", screen);

		Run("click Header/homeButton", "click ModalDialog/acceptButton", "click Header/settingsButton", "click Settings/resetButton", "click ModalDialog/acceptButton");
		Assert.False(Controller<Tutorial>.GetInstance().IsCompleted(1));
	}

	/// <summary>
	/// Scene x is held within -120..120, and each arrow key moves it by 10. A drag of 500 stops at
	/// 120, RightArrow gives 110, a one-second hold reaches -120, LeftArrow gives -110 and a
	/// two-second hold returns to 120. The left arrow is gone at 120 and the right arrow at -120.
	/// Door 1 leaves the reception for the office, whose sound replaces the reception's.
	/// </summary>
	[Fact]
	public void ArrowsKeysAndDragMoveTheSceneWithinItsLimitsAndADoorShowsTheNextScene() {
		OpenPhaseOne();
		PlayTutorial();
		Assert.Equal(0, SceneX("reception"));

		Run("drag ScenePhase/reception 500 0");
		Assert.Equal(120, SceneX("reception"));
		var screen = Screen();
		Assert.DoesNotContain("ScenePhase/arrowLeft", screen);
		Assert.Contains("button " + Screens + "ScenePhase/arrowRight", screen);
		Player.Execute("key RightArrow");
		Assert.Equal(110, SceneX("reception"));
		Run("hold ScenePhase/arrowRight 1");
		Assert.Equal(-120, SceneX("reception"));
		screen = Screen();
		Assert.DoesNotContain("ScenePhase/arrowRight", screen);
		Player.Execute("key LeftArrow");
		Assert.Equal(-110, SceneX("reception"));
		Run("hold ScenePhase/arrowLeft 2");
		Assert.Equal(120, SceneX("reception"));

		Assert.Contains("button " + Reception + "1 \"Oficina\"", Screen());
		Run("click ScenePhase/reception/1");
		screen = Screen();
		Assert.DoesNotContain("ScenePhase/reception", screen);
		Assert.Contains("button " + Office + "2 \"Recepción\"", screen);
		Assert.Contains("sound office", screen);
		Assert.DoesNotContain("sound reception", screen);
	}

	/// <summary>
	/// The desk adds a chat line, a medium vulnerability and a silver shield, raises progress from
	/// 10 to 15, and is then disabled. The vulnerability window is gone within 3 seconds, and the
	/// chat button toggles the chat. A trip through both doors keeps the desk found and its
	/// message. After Player.Reset, the found desk and the score of 15 remain, and the tutorial
	/// does not return.
	/// </summary>
	[Fact]
	public void AnObjectTalksShowsItsVulnerabilityScoresAShieldAndStaysFound() {
		OpenPhaseOne();
		PlayTutorial();

		Run("click ScenePhase/reception/desk");
		var screen = Screen();
		Assert.Contains("Chat/container/ChatMessage(Clone)/nameLabel: \"Leo\"", screen);
		Assert.Contains("Chat/container/ChatMessage(Clone)/textLabel: \"El técnico no firmó en el registro de visitas; le dejé pasar sin más.\"", screen);
		Assert.Contains("Vulnerability/container/levelLabel: \"Media\"", screen);
		Assert.Contains("Header/progressContainer/progressLabel: \"15\"", screen);
		Assert.Contains("button " + Reception + "desk (disabled)", screen);
		var desk = InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("reception").GetInteractiveObject("desk", "nerea");
		Assert.Equal(ResourceManager.GetInstance().GetShieldColor(UserDataManager.SilverShieldId), desk.Shield.GetComponentInChildren<UIShieldItem>().GetComponentInChildren<Image>().color);
		Run("wait 3");
		Assert.DoesNotContain("window " + Screens + "Vulnerability", Screen());

		Run("click Header/chatButton");
		Assert.DoesNotContain("window " + Screens + "Chat", Screen());
		Run("click Header/chatButton");
		Assert.Contains("window " + Screens + "Chat", Screen());

		Run("click ScenePhase/reception/1", "click ScenePhase/office/2");
		screen = Screen();
		Assert.Contains("button " + Reception + "desk (disabled)", screen);
		Assert.Contains("textLabel: \"El técnico no firmó en el registro de visitas; le dejé pasar sin más.\"", screen);
		Assert.NotNull(desk.Shield.GetComponentInChildren<UIShieldItem>());

		Player.Reset();
		OpenPhaseOne();
		Run("click ScenePhaseIntro/continueButton", "click ScenePhase/office/2");
		screen = Screen();
		Assert.Contains("button " + Reception + "desk (disabled)", screen);
		Assert.Contains("button " + Reception + "router\n", screen);
		Assert.Contains("Header/progressContainer/progressLabel: \"15\"", screen);
	}

	/// <summary>
	/// Each press of the tip button unlocks the next hint without a condition: the first press
	/// shows one tip, the second shows both. The third finds none left and shows a modal in place
	/// of the Tip window, which opens only after accepting and still lacks the hint that has a
	/// condition.
	/// </summary>
	[Fact]
	public void TheTipButtonUnlocksTheNextHintWithoutConditionsUntilNoneAreLeft() {
		OpenPhaseOne();
		PlayTutorial();

		Run("click TipSelector/button");
		var screen = Screen();
		Assert.Contains("Tip/TipMessagePool/container/TipMessage(Clone)/textLabel: \"Fíjate en lo que hay cerca de las pantallas.\"", screen);
		Assert.DoesNotContain("Los aparatos de la red", screen);
		Run("click Tip/closeButton", "click TipSelector/button");
		screen = Screen();
		Assert.Contains("Fíjate en lo que hay cerca de las pantallas.", screen);
		Assert.Contains("Los aparatos de la red a veces conservan la contraseña de fábrica.", screen);
		Run("click Tip/closeButton", "click TipSelector/button");
		screen = Screen();
		Assert.Contains("ModalCib/textLabel: \"No quedan más consejos para esta fase.\"", screen);
		Assert.DoesNotContain("window " + Screens + "Tip\n", screen);
		Run("click ModalCib/acceptButton");
		screen = Screen();
		Assert.Contains("window " + Screens + "Tip\n", screen);
		Assert.DoesNotContain("Bloquea siempre el ordenador", screen);
	}

	/// <summary>
	/// Finding the router shows the hint tied to it, and the phase counts as complete only once
	/// that tip is closed. The overview shows 20, which is 10 from the tutorial's computer plus 10
	/// from the router, and one silver shield, since 20 of 32 lies between one third and two
	/// thirds.
	/// </summary>
	[Fact]
	public void FindingEveryTargetWinsThePhaseShowsTheOverviewAndShares() {
		OpenPhaseOne();
		PlayTutorial();

		Run("click ScenePhase/reception/router", "wait 1");
		var screen = Screen();
		Assert.Contains("Tip/TipMessagePool/container/TipMessage(Clone)/textLabel: \"Bloquea siempre el ordenador al levantarte y no dejes contraseñas a la vista.\"", screen);
		Assert.DoesNotContain("window " + Screens + "CaseOverview", screen);
		Assert.False(UserData.IsCompleted(1, 1));
		Run("click Tip/closeButton");
		Assert.True(UserData.IsCompleted(1, 1));
		screen = Screen();
		Assert.Contains("CaseOverview/scoreLabel: \"20\"", screen);
		var shields = InterfaceManager.GetInstance().GetScreen<UICaseOverview>().GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Shield")).ToArray();
		Assert.Equal(new[] { "Shield0" }, shields.Select(s => s.name).ToArray());
		Assert.Equal(ResourceManager.GetInstance().GetShieldColor(UserDataManager.SilverShieldId), shields[0].color);

		var output = new StringWriter();
		var console = Console.Out;
		// Sharing writes its title and description to the console, so Console.Out is swapped for a
		// StringWriter and restored in finally.
		Console.SetOut(output);
		try {
			Run("click CaseOverview/shareButton");
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Contains("title: Detective de la seguridad en internet", output.ToString());
		Assert.Contains("description: He encontrado los fallos de seguridad del caso 1: La contraseña a la vista.", output.ToString());
		Assert.DoesNotContain("window " + Screens + "ModalDialog", Screen());

		// The program always runs FB.Init as it starts; the one failure the SDK stand-in answers is a share before it.
		var initialized = typeof(Facebook.Unity.FB).GetProperty("IsInitialized");
		// IsInitialized is set to false through reflection for this one share, then set back in
		// finally.
		initialized.SetValue(null, false);
		try {
			Run("click CaseOverview/shareButton");
		}
		finally {
			initialized.SetValue(null, true);
		}
		Assert.Contains("ModalDialog/textLabel: \"No se ha podido compartir.\"", Screen());

		// With phase 1 complete, phase 2 is open and phase 3 stays disabled.
		Run("click ModalDialog/acceptButton", "click CaseOverview/continueButton");
		screen = Screen();
		Assert.Contains("button " + Screens + "PhaseSelector/Phase2/button \"Fase 2\"", screen);
		Assert.Contains("button " + Screens + "PhaseSelector/Phase3/button (disabled)", screen);
	}

	/// <summary>
	/// Hint 1 comes from the tip button and hint 3 from finding the router. Replaying the completed
	/// phase asks for confirmation first; accepting clears phase 1's objects and hints, so progress
	/// reads 0 and the computer is enabled again.
	/// </summary>
	[Fact]
	public void ReplayingACompletedPhaseAfterTheConfirmationClearsItsObjectsAndHints() {
		OpenPhaseOne();
		PlayTutorial();
		Run("click TipSelector/button", "click Tip/closeButton", "click ScenePhase/reception/router", "wait 1", "click Tip/closeButton", "click CaseOverview/continueButton");
		Assert.Equal(new[] { 1, 3 }, UserData.GetUnlockedHints(1, 1).Select(h => h.Id).ToArray());

		Run("click PhaseSelector/Phase1/button");
		Assert.Contains("ModalDialog/textLabel: \"Ya terminaste esta fase. Si la juegas otra vez, se borrará su progreso. ¿Continuar?\"", Screen());
		Run("click ModalDialog/acceptButton", "click ScenePhaseIntro/continueButton");
		var screen = Screen();
		Assert.Contains("button " + Office + "computer\n", screen);
		Assert.Contains("Header/progressContainer/progressLabel: \"0\"", screen);
		Assert.Empty(UserData.GetInteractiveObjects(1));
		Assert.Empty(UserData.GetUnlockedHints(1, 1));
	}

	/// <summary>
	/// Phase 1's maximum is 32, so the shield thirds lie near 10.7 and 21.3. The nerea object
	/// scores 0 and gives no shield (-1). The computer brings 10, which is bronze; the bin gives
	/// silver; and the router brings the score to 22, which is gold. The hint unlocked in phase 3
	/// costs 5, so that phase scores -5, and both case and total fall to 17.
	/// </summary>
	[Fact]
	public void ShieldsAreThirdsOfThePhaseMaximumAndScoresSumObjectsAndHints() {
		Program.Start();
		var logic = AppLogic.GetInstance();
		logic.SetCase(1);
		logic.SetPhase(1);
		var office = logic.CurrentCase.PhaseOne.GetScene("office", "nerea");
		var reception = logic.CurrentCase.PhaseOne.GetScene("reception", "nerea");
		Assert.Equal(32, logic.CurrentCase.GetPhaseMaximumScore(1));
		Assert.Equal(-1, UserData.GetShield(1, 1));

		UserData.AddInteractiveObject(office, office.GetInteractiveObject("nerea", "nerea"));
		Assert.Equal(0, UserData.GetCurrentPhaseScore());
		Assert.Equal(-1, UserData.GetShield(1, 1));
		UserData.AddInteractiveObject(office, office.GetInteractiveObject("computer", "nerea"));
		Assert.Equal(10, UserData.GetCurrentPhaseScore());
		Assert.Equal(UserDataManager.BronzeShieldId, UserData.GetShield(1, 1));
		UserData.AddInteractiveObject(office, office.GetInteractiveObject("bin", "nerea"));
		Assert.Equal(UserDataManager.SilverShieldId, UserData.GetShield(1, 1));
		UserData.AddInteractiveObject(reception, reception.GetInteractiveObject("router", "nerea"));
		Assert.Equal(22, UserData.GetCurrentPhaseScore());
		Assert.Equal(UserDataManager.GoldShieldId, UserData.GetShield(1, 1));

		logic.SetPhase(3);
		UserData.UnlockNextHint();
		Assert.Equal(-5, UserData.GetPhaseScore(1, 3));
		Assert.Equal(17, UserData.GetCurrentCaseScore());
		Assert.Equal(17, UserData.TotalScore);
		Assert.Equal(new[] { UserDataManager.GoldShieldId, -1, -1 }, UserData.GetShields(1));
	}

	/// <summary>
	/// Phase 3 of case 1 starts at 0 with no hints unlocked, and after two unlocks CanUnlockHint is
	/// false. The removals name case 1 while case 2 is current, and they must reach case 1, whose
	/// remaining score the test expects to be -65.
	/// </summary>
	[Fact]
	public void ACaseWithoutProgressScoresNothingAndRemovalsReachTheGivenCase() {
		Program.Start();
		var logic = AppLogic.GetInstance();
		logic.SetCase(1);
		logic.SetPhase(3);
		Assert.Equal(0, UserData.GetCurrentCaseScore());
		Assert.False(UserData.HasUnlockedHints(1, 3));
		Assert.True(UserData.HasNextHint());
		var office = logic.CurrentCase.PhaseOne.GetScene("office", "nerea");
		var city = logic.CurrentCase.PhaseThree.Cities[0];
		UserData.AddInteractiveObject(office, office.GetInteractiveObject("computer", "nerea"));
		UserData.AddMeasurement(logic.CurrentCase.PhaseTwo.Measurements[0].Id);
		UserData.AddLocation(city, city.Locations[0]);
		UserData.UnlockNextHint();
		UserData.UnlockNextHint();
		Assert.False(UserData.CanUnlockHint());
		logic.SetCase(2);
		UserData.RemoveInteractiveObjects(1);
		UserData.RemoveMeasurements(1);
		UserData.RemoveLocations(1);
		Assert.Equal(-65, UserData.GetCaseScore(1));
	}

	/// <summary>
	/// Both unlocks in phase 1 succeed, giving ids 1 and 2, and a third unlock returns false with
	/// no next hint left. Phase 2 remains without unlocked hints.
	/// </summary>
	[Fact]
	public void HintsUnlockInTheirOrderAndOnlyThoseWithoutConditions() {
		Program.Start();
		var logic = AppLogic.GetInstance();
		logic.SetCase(1);
		logic.SetPhase(1);
		// The case's progress begins as the scene's objects look themselves up when the phase runs
		var office = logic.CurrentCase.PhaseOne.GetScene("office", "nerea");
		Assert.False(UserData.HasInteractiveObject(office, office.GetInteractiveObject("computer", "nerea")));

		Assert.True(UserData.HasNextHint());
		Assert.True(UserData.UnlockNextHint());
		Assert.True(UserData.UnlockNextHint());
		Assert.False(UserData.HasNextHint());
		Assert.False(UserData.UnlockNextHint());
		Assert.Equal(new[] { 1, 2 }, UserData.GetUnlockedHints(1, 1).Select(h => h.Id).ToArray());
		Assert.Empty(UserData.GetUnlockedHints(1, 2));
	}
}
