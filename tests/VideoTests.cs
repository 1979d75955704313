/*
 * Tests for the video screen: the trailer, its controls, its cue points, a load failure and the
 * ending video played after the last phase. Commands go through Player.Execute, and "wait N"
 * advances play by N seconds. Rows of the screen dump are matched exactly with Line, while the
 * player's state is read through MediaPlayer and its VideoController.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoTests : GameTest {
	const string Screens = "main/Canvas/Screens/";
	const string Menu = Screens + "Header/mainMenHeaderButtonsContainer/";
	const string Video = Screens + "Video/mediaPlayer/";
	const string Dialog = Screens + "ModalDialog/";

	/// <summary>
	/// Looks up the media player of the UIVideo screen at each access, so it is never held across a
	/// restart.
	/// </summary>
	static UIVideoPlayer MediaPlayer {
		get { return Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().MediaPlayer; }
	}

	static string Text(string key) {
		return DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(key);
	}

	/// <summary>The line of the screen that shows the object at the path, or null.</summary>
	static string Line(string screen, string path) {
		// A path matches only where it ends the row or is followed by a space or a colon, so a
		// path is not matched inside a longer one. Null means the object is not shown, which the
		// tests use to check that a button is hidden.
		return screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.EndsWith(" " + path) || l.Contains(" " + path + " ") || l.Contains(" " + path + ":"));
	}

	static string PathOf(Component component) {
		var names = new List<string>();
		// Each parent is inserted at the front, so the path runs from root to component, in the
		// form click commands expect.
		for (var t = component.transform; t != null; t = t.parent) names.Insert(0, t.name);
		return string.Join("/", names);
	}

	static float Progress {
		// The progress bar's fill width is its right anchor, from 0 at the start to 1 at the end
		// of the clip.
		get { return Program.Get<RectTransform>(MediaPlayer, "progressRect").anchorMax.x; }
	}

	void StartPastTheForm() {
		Program.Start();
		// The output is not checked, unlike Do in the other tests.
		Player.Execute("click " + Screens + "Form/acceptButton");
	}

	[Fact]
	public void TrailerPlaysWithSkipAndReturnsToTheIntroWhenSkippedOrEnded() {
		StartPastTheForm();
		Player.Execute("click " + Menu + "Trailer");

		var screen = Player.Execute("screen");
		Assert.Contains("window " + Screens + "Video", screen);
		Assert.Equal("button " + Video + "Skip \"Saltar vídeo\"", Line(screen, Video + "Skip"));
		// The trailer lasts 6 seconds, so after 2 seconds the time reads 00:02 and the bar has
		// grown but not reached 1.
		Assert.Equal("text   " + Video + "durationLabel: \"00:06\" size 14", Line(screen, Video + "durationLabel"));
		float progress = Progress;
		Player.Execute("wait 2");
		Assert.Equal("text   " + Video + "timeLabel: \"00:02\" size 14", Line(Player.Execute("screen"), Video + "timeLabel"));
		Assert.True(Progress > progress && Progress < 1f);

		// Skipping closes the video and returns to the intro.
		Player.Execute("click " + Video + "Skip");
		screen = Player.Execute("screen");
		Assert.DoesNotContain("window " + Screens + "Video", screen);
		Assert.Contains("window " + Screens + "Intro", screen);

		Player.Execute("click " + Menu + "Trailer");
		// At 5 seconds the video is still open; one more second reaches the 6-second end, and the
		// screen returns to the intro on its own.
		Player.Execute("wait 5");
		Assert.Contains("window " + Screens + "Video", Player.Execute("screen"));
		Player.Execute("wait 1");
		screen = Player.Execute("screen");
		Assert.DoesNotContain("window " + Screens + "Video", screen);
		Assert.Contains("window " + Screens + "Intro", screen);
	}

	[Fact]
	public void PauseResumeStopMuteAndVolumeActOnTheClipAndTheControlsFollow() {
		StartPastTheForm();
		Player.Execute("click " + Menu + "Trailer");

		Player.Execute("click " + Video + "Pause");
		var screen = Player.Execute("screen");
		// While paused, Pause is hidden, Resume shows and Skip is disabled, and a waited second
		// leaves the clip time unchanged.
		Assert.Null(Line(screen, Video + "Pause"));
		Assert.Equal("button " + Video + "Resume", Line(screen, Video + "Resume"));
		Assert.Equal("button " + Video + "Skip (disabled) \"Saltar vídeo\"", Line(screen, Video + "Skip"));
		float paused = MediaPlayer.VideoController.Time;
		Player.Execute("wait 1");
		Assert.Equal(paused, MediaPlayer.VideoController.Time);

		Player.Execute("click " + Video + "Resume");
		screen = Player.Execute("screen");
		Assert.Equal("button " + Video + "Pause", Line(screen, Video + "Pause"));
		Assert.Null(Line(screen, Video + "Resume"));
		Assert.True(MediaPlayer.VideoController.Time > paused);

		Assert.Contains("sound trailer volume 1", Player.Execute("screen"));
		// Mute sets the volume to 0 and the printed sound line follows. A second click restores 1,
		// and the Volume slider sets 0.5 directly.
		Player.Execute("click " + Video + "Mute");
		Assert.Equal(0f, MediaPlayer.VideoController.Volume);
		Assert.Contains("sound trailer volume 0", Player.Execute("screen"));
		Player.Execute("click " + Video + "Mute");
		Assert.Equal(1f, MediaPlayer.VideoController.Volume);
		Player.Execute("set " + Video + "Volume 0.5");
		Assert.Equal(0.5f, MediaPlayer.VideoController.Volume);

		// Stop rewinds to 0 and shows Play with Stop disabled; Play then counts from 00:00 again.
		Player.Execute("click " + Video + "Stop");
		screen = Player.Execute("screen");
		Assert.Equal("button " + Video + "Play", Line(screen, Video + "Play"));
		Assert.Equal("button " + Video + "Stop (disabled)", Line(screen, Video + "Stop"));
		Assert.Equal("text   " + Video + "timeLabel: \"00:00\" size 14", Line(screen, Video + "timeLabel"));
		Assert.Equal(0f, MediaPlayer.VideoController.Time);

		Player.Execute("click " + Video + "Play");
		Player.Execute("wait 1");
		Assert.Equal("text   " + Video + "timeLabel: \"00:01\" size 14", Line(Player.Execute("screen"), Video + "timeLabel"));
	}

	[Fact]
	public void CuePointsFireOnceAndAgainAfterASeekBackBeforeThem() {
		StartPastTheForm();
		var fired = new List<string>();
		// Each firing is recorded as its id and clip time, so a repeated firing shows up as a
		// second entry.
		MediaPlayer.VideoController.OnVideoCuePoint += (sender, cuePoint) => fired.Add(cuePoint.Id + "@" + sender.Time.SecondsToMMSS());
		Player.Execute("click " + Menu + "Trailer");

		var marker = Program.Get<PooleableBehaviour>(MediaPlayer, "cuepointsPool").GetUsedItems<RectTransform>().Single();
		// The one marker sits halfway along the bar: a cue at 3 seconds in a 6-second clip gives 3
		// / 6 = 0.5.
		Assert.Equal(0.5f, marker.anchorMin.x);
		Player.Execute("wait 4");
		Assert.Equal(new[] { "title@00:03" }, fired);

		// After seeking back to 1 second, one second of play reaches 2 seconds, before the cue.
		// Two more reach 4, past the cue at 3, so it fires a second time.
		MediaPlayer.VideoController.Seek(1f);
		Player.Execute("wait 1");
		Assert.Single(fired);
		Player.Execute("wait 2");
		Assert.Equal(new[] { "title@00:03", "title@00:03" }, fired);
	}

	[Fact]
	public void PlayAfterStopOrAfterAnEndBeforeTheLoadWatchesTheClipOnce() {
		StartPastTheForm();
		Player.Execute("click " + Menu + "Trailer");
		Player.Execute("click " + Video + "Stop");
		Player.Execute("click " + Video + "Play");
		int progress = 0;
		MediaPlayer.VideoController.OnVideoProgress += s => progress++;
		Player.Execute("wait 1");
		// Play after Stop must run the clip once: one second gives 30 progress events, not twice
		// that from a second playback.
		Assert.Equal(30, progress);

		MediaPlayer.VideoController.End();
		// Showing the trailer again right after End must still leave the video open a second
		// later.
		Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().Show(Controller<AppLogic>.GetInstance().Data.GetVideo("trailer"));
		Player.Execute("wait 1");
		Assert.Contains("window " + Screens + "Video", Player.Execute("screen"));
	}

	[Fact]
	public void AClipThatCannotLoadSaysVideoError() {
		StartPastTheForm();
		// The clip path is pointed at a file that cannot load, so opening the trailer must show
		// the locale's video_error text instead of the video window.
		Controller<AppLogic>.GetInstance().Data.GetVideo("trailer").Path = "missing.{0}";

		Player.Execute("click " + Menu + "Trailer");

		var screen = Player.Execute("screen");
		Assert.DoesNotContain("window " + Screens + "Video", screen);
		Assert.Contains("textLabel: \"" + Text(R.Locale.video_error) + "\"", screen);
		Player.Execute("click " + Dialog + "acceptButton");
		Assert.Contains("window " + Screens + "Intro", Player.Execute("screen"));
	}

	/// <summary>Opens the first case from the case selector.</summary>
	static void OpenFirstCase() {
		Player.Execute("click " + Menu + "Cases");
		var item = Player.Roots.First(r => r.name == "main").GetComponentsInChildren<UICaseItem>().First();
		// The button is found through the case item component and clicked by its full path, so the
		// test does not depend on how the pooled item is named.
		Player.Execute("click " + PathOf(Program.Get<Button>(item, "button")));
	}

	/// <summary>Every other phase of every case is done; the player opens the first case's mail phase,
	/// finishes it (the completion the phase records) and leaves it through the header's home button.</summary>
	static void CompleteTheLastPhase() {
		var user = DataLoader<UserDataManager, UserData>.GetInstance();
		// Every phase of every case except case 1 phase 2 is marked done, so finishing that one
		// phase completes the game.
		foreach (var caseData in Controller<AppLogic>.GetInstance().Cases)
			for (int phase = 1; phase <= 3; phase++)
				if (caseData.Id != 1 || phase != 2) user.MarkAsCompleted(caseData.Id, phase);
		OpenFirstCase();
		Player.Execute("click " + Screens + "PhaseSelector/Phase2/button");
		// The phase must really be open before it is marked completed, so leaving through home
		// happens from inside that phase.
		Assert.Equal(2, Controller<AppLogic>.GetInstance().CurrentPhase.Id);
		user.MarkAsCompleted(1, 2);
		Player.Execute("click " + Screens + "Header/homeButton");
		Player.Execute("click " + Dialog + "acceptButton");
	}

	[Fact]
	public void EndingPlaysOnceWithoutSkipThenBetterScoreClosesTheDialog() {
		StartPastTheForm();
		CompleteTheLastPhase();

		var screen = Player.Execute("screen");
		Assert.Contains("window " + Screens + "Video", screen);
		// The ending lasts 4 seconds and offers no Skip; when it ends, the end-of-game question
		// shows.
		Assert.Equal("text   " + Video + "durationLabel: \"00:04\" size 14", Line(screen, Video + "durationLabel"));
		Assert.Null(Line(screen, Video + "Skip"));
		Player.Execute("wait 4");
		screen = Player.Execute("screen");
		Assert.DoesNotContain("window " + Screens + "Video", screen);
		Assert.Contains("textLabel: \"" + Text(R.Locale.case_end_game_question) + "\"", screen);

		Player.Execute("click " + Dialog + "cancelButton");
		Assert.DoesNotContain("window " + Screens + "ModalDialog", Player.Execute("screen"));

		// Leaving the case again after cancelling must not replay the ending or reopen the
		// question, and the screen ends on the case selector.
		OpenFirstCase();
		Player.Execute("click " + Screens + "Header/homeButton");
		Player.Execute("click " + Dialog + "acceptButton");
		Player.Execute("wait 4");
		screen = Player.Execute("screen");
		Assert.DoesNotContain("window " + Screens + "Video", screen);
		Assert.DoesNotContain("window " + Screens + "ModalDialog", screen);
		Assert.Contains("window " + Screens + "CaseSelector", screen);
	}

	[Fact]
	public void EndDialogEndGameQuits() {
		StartPastTheForm();
		CompleteTheLastPhase();
		Player.Execute("wait 4");

		// The neutral button of the end-of-game question requests a quit.
		Player.Execute("click " + Dialog + "neutralButton");

		Assert.True(Player.QuitRequested);
	}
}
