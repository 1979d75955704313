using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void StartLoadsTheDataAndShowsTheHeaderAndIntro() {
		Program.Start();

		Assert.True(Controller<AppLogic>.GetInstance().Loaded);
		Assert.Equal(2, Controller<AppLogic>.GetInstance().Cases.Count);
		Assert.NotNull(Controller<AppLogic>.GetInstance().Characters);
		Assert.NotNull(Controller<AppLogic>.GetInstance().Suspects);
		var screen = Player.Execute("screen");
		Assert.Contains("window main/Canvas/Screens/Header", screen);
		Assert.Contains("window main/Canvas/Screens/Intro", screen);
		Assert.DoesNotContain("Screens/Splash", screen);
		Assert.Contains("sound menu_music", screen);
	}
}
