/*
 * End-to-end tests of the map phase, phase 3 of case 1, driven by Player commands: a clock in
 * hours, visits to locations, travel between cities, a suspect search and report, and paid tips.
 * Begin starts the game with earlier phases marked complete and opens case 1's phase selector, and
 * OpenMap enters the map from there. Visit, Travel, Search and Report each run a command sequence
 * and return the screen listing that follows. Timer, Progress and Names read values from that
 * listing by regex. Texts are checked in the default Spanish, either literally or through T for
 * localized keys.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MapPhaseTests : GameTest {
	const string S = "main/Canvas/Screens/";
	const string Location = S + "LocationSelector/container/Location(Clone)";
	const string Marker = S + "CitySelector/markerPool/CityMarker(Clone)";
	const string Suspect = S + "Suspects/container/Row0/SuspectItem(Clone)";
	/// <summary>
	/// Full commands, ready to pass to Do.
	/// </summary>
	const string Home = "click " + S + "Header/homeButton", Accept = "click " + S + "ModalDialog/acceptButton";
	const string Case1 = "click " + S + "CaseSelector/CasePool/container/CaseItem(Clone)/button";

	static UserDataManager User {
		get { return DataLoader<UserDataManager, UserData>.GetInstance(); }
	}

	static string T(string key) {
		// The localized text for a key, cast to string for matching against the listing.
		return (string)DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(key);
	}

	/// <summary>Runs the commands (each must succeed) and answers what the screen shows then.</summary>
	static string Do(params string[] commands) {
		// Stops at the first command that answers error text, so asserts on the returned screen
		// only run when every command succeeded.
		foreach (var command in commands) Assert.Equal("", Player.Execute(command));
		return Player.Execute("screen");
	}

	static string Timer(string screen) {
		// Returns an empty string when no timer label is on screen.
		return Regex.Match(screen, "MapPhase/timer/label: \"(\\d+h)\"").Groups[1].Value;
	}

	static string Progress(string screen) {
		// The pattern allows a minus sign in the header score.
		return Regex.Match(screen, "Header/progressContainer/progressLabel: \"(-?\\d+)\"").Groups[1].Value;
	}

	/// <summary>Starts the game (accepting the form of a first start) with phases 1 and 2 of case 1 complete,
	/// the map tutorial already seen unless asked, and opens case 1's phase selector.</summary>
	static string Begin(bool tutorialSeen = true, int phasesDone = 2) {
		Program.Start();
		// The form is shown only on a first start, so Begin also works after Player.Reset.
		if (Player.Execute("screen").Contains("Form/acceptButton")) Do("click " + S + "Form/acceptButton");
		for (int phase = 1; phase <= phasesDone; phase++) User.MarkAsCompleted(1, phase);
		// Setting this value to 1 keeps the map tutorial from opening.
		if (tutorialSeen) Controller<SettingsController>.GetInstance().SetValue("tutorial_phase_3_completed", 1);
		return Do("click " + S + "Intro/playButton", Case1);
	}

	static string OpenMap() {
		return Do("click " + S + "PhaseSelector/Phase3/button", "click " + S + "MapPhaseIntro/continueButton");
	}

	static string Visit(int location) {
		// Each move ends with wait 1, so the screen is read a second after the choice.
		return Do("click " + S + "MapPhase/Buttons/Visit", "click " + Location + "#" + location + "/button", "wait 1");
	}

	static string Travel(int marker) {
		return Do("click " + S + "MapPhase/Buttons/Travel", "click " + Marker + "#" + marker + "/button", "wait 1");
	}

	static string Search(params string[] dropdownValues) {
		Do("click " + S + "MapPhase/Buttons/Suspects", "click " + S + "Suspects/searchButton");
		// The arguments are pairs of dropdown name and shown option; an odd count would index past
		// the end.
		for (int i = 0; i < dropdownValues.Length; i += 2) Do("set " + S + "SuspectSearch/" + dropdownValues[i] + " " + dropdownValues[i + 1]);
		return Do("click " + S + "SuspectSearch/searchButton");
	}

	static string[] Names(string screen) {
		return Regex.Matches(screen, "SuspectItem\\(Clone\\)(?:#\\d+)?/nameLabel: \"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
	}

	static string Report(int row, int item) {
		// Opens the suspect at that row and numbered item and presses report.
		return Do("click " + S + "MapPhase/Buttons/Suspects", "click " + S + "Suspects/container/Row" + row + "/SuspectItem(Clone)#" + item + "/button", "click " + S + "Suspect/reportButton");
	}

	[Fact]
	public void PhaseThreeOpensAfterPhaseTwoAndItsTutorialEndsInAPlayableMapAtTheCaseHours() {
		// With the tutorial unseen and only phase 1 complete, phase 3 is disabled; marking phase 2
		// and reopening the case through home enables it.
		Assert.Contains("Phase3/button (disabled)", Begin(false, 1));
		User.MarkAsCompleted(1, 2);
		Assert.DoesNotContain("Phase3/button (disabled)", Do(Home, Accept, Case1));
		var screen = OpenMap();
		Assert.Equal("12h", Timer(screen));
		Assert.Contains(T(R.Locale.phase_3_tutorial_text_01), screen);
		Assert.Contains("Buttons/Visit (disabled)", screen);
		// Pairs of a command and the locale key its screen must show; a null key would skip the
		// check.
		string[] steps = {
			"click " + S + "ModalDialogMap/acceptButton", R.Locale.phase_3_tutorial_text_02,
			"click " + S + "MapPhase/Buttons/Visit", R.Locale.phase_3_tutorial_text_03,
			"click " + Location + "/button", R.Locale.phase_3_tutorial_text_04,
			"click " + S + "ModalDialogMap/acceptButton", R.Locale.phase_3_tutorial_text_05,
			"click " + S + "MapPhase/Buttons/Travel", R.Locale.phase_3_tutorial_text_06,
			"click " + S + "ModalDialogMap/acceptButton", R.Locale.phase_3_tutorial_text_07,
			"click " + S + "MapPhase/Buttons/Suspects", R.Locale.phase_3_tutorial_text_08,
			"click " + S + "Suspects/searchButton", R.Locale.map_suspect_accessories,
			"click " + S + "SuspectSearch/closeButton", R.Locale.phase_3_tutorial_text_09,
			"click " + Suspect + "/button", R.Locale.phase_3_tutorial_text_10,
		};
		for (int i = 0; i < steps.Length; i += 2) {
			screen = Do(steps[i]);
			if (steps[i + 1] != null) Assert.Contains(T(steps[i + 1]), screen);
		}
		Assert.Contains(S + "Suspect/reportButton (disabled)", screen);

		screen = Do("click " + S + "ModalDialogMap/acceptButton");
		Assert.DoesNotContain("ModalDialogMap", screen);
		// The last accept completes tutorial 3 with the clock still at 12 hours, so the tutorial
		// spends none.
		Assert.True(Controller<Tutorial>.GetInstance().IsCompleted(3));
		Assert.Equal("12h", Timer(screen));
		Assert.Contains("button " + S + "MapPhase/Buttons/Travel \"Viajar\"", screen);
		Assert.Contains(T(R.Locale.map_location_welcome).Replace("{0}", "Madrid"), screen);
		Assert.Contains("MapPhase/content/TipSelector/button", screen);
	}

	[Fact]
	public void VisitingSpendsTheLocationHoursShowsItsHintScoresOnceAndTellsWhenTheCorrectCitiesAreDone() {
		Begin();
		var screen = OpenMap();
		Assert.Contains("Location(Clone)/label: \"Estación de tren\"", screen);
		Assert.Contains("Location(Clone)#2/label: \"Cibercafé\"", screen);

		// Trace: location 1 costs an hour (12 to 11) and scores 50 with a silver shield; location
		// 2 costs an hour and scores nothing. Travel to marker 1 (3 hours) and two visits bring
		// the clock to 5 and the score to 150 with the all-visited message; a repeat visit costs
		// an hour but scores nothing and shows no message.
		screen = Visit(1);
		Assert.Equal("11h", Timer(screen));
		Assert.Contains("LocationOverview/message/textLabel: \"En la estación vieron a un hombre con gafas cargando un portátil.\"", screen);
		Assert.Equal("50", Progress(screen));
		Assert.Equal(UserDataManager.SilverShieldId, User.GetShield(1, 3));
		screen = Visit(2);
		Assert.Equal("10h", Timer(screen));
		Assert.Equal("50", Progress(screen));
		Assert.DoesNotContain(T(R.Locale.map_all_cities_visited), screen);

		Travel(1);
		Visit(1);
		screen = Visit(2);
		Assert.Equal("5h", Timer(screen));
		Assert.Equal("150", Progress(screen));
		Assert.Contains(T(R.Locale.map_all_cities_visited), screen);
		screen = Visit(1);
		Assert.Equal("4h", Timer(screen));
		Assert.Equal("150", Progress(screen));
		Assert.DoesNotContain(T(R.Locale.map_all_cities_visited), screen);

		screen = Do("click " + S + "Header/tipButton");
		Assert.Contains(S + "SuspectTipsOverview/Title: \"Pistas del sospechoso\"", screen);
		// Four tips, one per distinct location visited so far.
		var tips = Regex.Matches(screen, "SuspectTipsOverview/.*textLabel: \"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(4, tips.Length);
		Assert.Contains("La bibliotecaria recuerda su reloj plateado y su pelo castaño.", tips);
	}

	[Fact]
	public void TravellingSpendsTheConnectionHoursWarnsOnceRefusesWhatTheClockCannotPayAndEndsAtZero() {
		Begin();
		OpenMap();
		var screen = Do("click " + S + "MapPhase/Buttons/Travel");
		// From the starting city, marker 1 is 3 hours away and marker 2 is 4.
		Assert.Contains(Marker + "/label: \"Valencia\" size 14\n  text   " + Marker + "/travelTimeLabel: \"3 h\"", screen);
		Assert.Contains(Marker + "#2/label: \"Sevilla\" size 14\n  text   " + Marker + "#2/travelTimeLabel: \"4 h\"", screen);

		// 12 minus 4 gives 8; from the new city marker 2 costs 5, bringing 8 to 3 and showing the
		// time warning, which the next visit (3 to 2) doesn't repeat.
		screen = Travel(2);
		Assert.Equal("8h", Timer(screen));
		Assert.Contains(T(R.Locale.map_location_welcome).Replace("{0}", "Sevilla"), screen);
		screen = Travel(2);
		Assert.Equal("3h", Timer(screen));
		Assert.Contains(T(R.Locale.map_time_warning), screen);
		Do("click " + S + "ModalDialog/acceptButton");
		screen = Visit(1);
		Assert.Equal("2h", Timer(screen));
		Assert.DoesNotContain(T(R.Locale.map_time_warning), screen);

		// With 2 hours left a 5-hour trip is refused and the clock is unchanged; two visits then
		// spend the clock to zero, which ends the phase with the time error.
		screen = Travel(2);
		Assert.Equal("2h", Timer(screen));
		Assert.Contains(T(R.Locale.map_travel_error), screen);
		Do("click " + S + "ModalDialog/acceptButton");
		Visit(1);
		screen = Visit(2);
		Assert.Equal("0h", Timer(screen));
		Assert.Contains(T(R.Locale.map_time_error), screen);
	}

	[Fact]
	public void TheSearchNarrowsTheSuspectsAnyClearsAFilterAndTheCardShowsTheFeaturesInWords() {
		Begin();
		OpenMap();
		Assert.Equal(8, Names(Do("click " + S + "MapPhase/Buttons/Suspects")).Length);
		// Filters accumulate across searches: the eye colour narrows the earlier result, and the
		// any option clears only the accessories filter.
		Assert.Equal(new[] { "Óscar Rey", "Marcos León" }, Names(Search("genderDropdown", "Hombre", "accessoriesDropdown", "Gafas")));
		Assert.Equal(new[] { "Óscar Rey" }, Names(Search("eyeColorDropdown", "Marrones")));
		Assert.Equal(new[] { "Óscar Rey", "Víctor Gil" }, Names(Search("accessoriesDropdown", "Cualquiera")));

		var screen = Do("click " + Suspect + "/button");
		Assert.DoesNotContain(S + "Suspects/", screen);
		Assert.Contains(S + "Suspect/genderTitle: \"Sexo\" size 14\n  text   " + S + "Suspect/genderLabel: \"Hombre\"", screen);
		Assert.Contains("button " + S + "Suspect/reportButton \"Denunciar\"", screen);
		foreach (var line in new[] { "titleLabel: \"FICHA A-104\"", "genderLabel: \"Hombre\"", "hairColorLabel: \"Castaño\"", "hairTypeLabel: \"Liso\"",
			"eyeColorLabel: \"Marrones\"", "skinTypeLabel: \"Morena\"", "accessoriesLabel: \"Gafas, Reloj\"" }) {
			Assert.Contains(S + "Suspect/" + line, screen);
		}

		Do("click " + S + "Suspect/closeButton");
		Assert.Equal(new[] { "Irene Vidal" }, Names(Search("genderDropdown", "Mujer", "eyeColorDropdown", "Verdes", "hairColorDropdown", "Pelirrojo",
			"hairTypeDropdown", "Ondulado", "skinTypeDropdown", "Clara", "accessoriesDropdown", "Reloj")));
	}

	[Fact]
	public void ReportingTheVillainWinsThePhaseAndWithEveryCaseCompleteTheEndingFollows() {
		Begin();
		// Case 2 is marked complete first, so once this report wins, continuing from the case
		// overview opens the video rather than the phase selector.
		foreach (var phase in new[] { 1, 2, 3 }) User.MarkAsCompleted(2, phase);
		OpenMap();
		var screen = Report(0, 4);
		Assert.Contains("Tip/TipMessagePool/container/TipMessage(Clone)/textLabel: \"¡Atrapado! Nunca dejes entrar a un técnico que no hayas llamado tú.\"", screen);
		screen = Do("click " + S + "Tip/closeButton");
		Assert.True(User.IsCompleted(1, 3));
		Assert.Contains("window " + S + "CaseOverview", screen);

		screen = Do("click " + S + "CaseOverview/continueButton");
		Assert.Contains("window " + S + "Video", screen);
	}

	[Fact]
	public void AWrongReportCostsTheVillainHoursWhileTheyCanBePaidElseTheGameIsOver() {
		Begin();
		OpenMap();
		// A wrong report costs 7 hours (12 to 5) and leaves the phase incomplete; the same report
		// with 5 hours left can't be paid and ends the game, back at the phase selector.
		var screen = Report(1, 3);
		Assert.Contains(T(R.Locale.map_villain_error), screen);
		screen = Do("click " + S + "ModalCib/acceptButton", "wait 1");
		Assert.Equal("5h", Timer(screen));
		Assert.False(User.IsCompleted(1, 3));

		Do("click " + S + "Suspect/closeButton");
		screen = Report(1, 3);
		Assert.Contains(T(R.Locale.map_game_over), screen);
		screen = Do("click " + S + "ModalCib/acceptButton");
		Assert.Contains("window " + S + "PhaseSelector", screen);
		Assert.DoesNotContain("window " + S + "MapPhase", screen);
	}

	[Fact]
	public void TheClockAndTheVisitedLocationsAreSaved() {
		Begin();
		OpenMap();
		// 12 minus 1, minus 3 for travel, minus 1 leaves 7; after the restart the clock, the score
		// of 50 and the two visited locations' tips come back from saved data.
		Visit(2);
		Travel(1);
		Assert.Equal("7h", Timer(Visit(1)));

		Player.Reset();
		Begin();
		var screen = OpenMap();
		Assert.Equal("7h", Timer(screen));
		Assert.Equal("50", Progress(screen));
		screen = Do("click " + S + "Header/tipButton");
		Assert.Equal(2, Regex.Matches(screen, "SuspectTipsOverview/.*textLabel").Count);
	}

	[Fact]
	public void TipsCostScoreOnlyWhileTheCaseScoreCanPayThenRunOut() {
		Begin();
		var screen = OpenMap();
		// 85 is phase 3's maximum score in case 1.
		Assert.Equal(85, Controller<AppLogic>.GetInstance().GetCase(1).GetPhaseMaximumScore(3));
		const string Tips = S + "MapPhase/content/TipSelector/button";
		// A tip is refused at score 0; after one scoring visit it is given and the header falls
		// from 50 to 45, yet a second tip is refused at 45.
		Assert.Contains(T(R.Locale.map_cib_help_error), Do("click " + Tips));
		Do("click " + S + "ModalCib/acceptButton", "click " + S + "Tip/closeButton");

		Visit(1);
		Assert.Contains(T(R.Locale.map_cib_help), Do("click " + Tips));
		screen = Do("click " + S + "ModalCib/acceptButton");
		Assert.Contains("El culpable es un hombre.", screen);
		Assert.Equal("45", Progress(screen));
		Do("click " + S + "Tip/closeButton");
		Assert.Contains(T(R.Locale.map_cib_help_error), Do("click " + Tips));
		Do("click " + S + "ModalCib/acceptButton", "click " + S + "Tip/closeButton");

		// Two more scoring visits pay for another tip, leaving the header at 85, and after that no
		// tips are left to give.
		Travel(1);
		Visit(1);
		Visit(2);
		Do("click " + Tips);
		screen = Do("click " + S + "ModalCib/acceptButton");
		Assert.Contains("El culpable lleva gafas.", screen);
		Assert.Equal("85", Progress(screen));
		Do("click " + S + "Tip/closeButton");
		Assert.Contains(T(R.Locale.map_cib_help_none), Do("click " + Tips));
	}
}
