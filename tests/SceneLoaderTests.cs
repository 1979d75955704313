// Issue 8, item 2: SceneLoader loads and unloads scenes by index and name and reports it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoaderTests : GameTest {
	readonly List<string> events = new List<string>();
	readonly List<float> progress = new List<float>();
	readonly SceneLoader loader;

	public SceneLoaderTests() {
		// Handlers log each event by name, and progress values go to their own list as well, so
		// tests can check order and growth.
		loader = Kit.Node("SceneLoader").AddComponent<SceneLoader>();
		loader.OnLevelLoadStarted += s => events.Add("started");
		loader.OnLevelUnloadStarted += s => events.Add("unload");
		loader.OnLevelLoadProgress += (s, p) => { events.Add("progress"); progress.Add(p); };
		loader.OnLevelLoadCompleted += s => events.Add("completed");
	}

	/// <summary>
	/// LoadLevel raises started at once and completed one frame later, and UnloadLevel raises
	/// unload. The async load must report more than one progress value, rising and in sorted order,
	/// with completed after the last progress.
	/// </summary>
	[Fact]
	public void LoadsReportTheirStartProgressAndCompletionAndUnloadsTheirStart() {
		loader.LoadLevel("office", LoadSceneMode.Additive);
		Assert.Equal(new[] { "started" }, events);
		Player.Frame();
		Assert.Equal(new[] { "started", "completed" }, events);
		loader.UnloadLevel("office");
		Assert.Equal("unload", events[2]);

		events.Clear();
		loader.LoadLevelAsync("reception", LoadSceneMode.Additive);
		Player.RunSeconds(0.5f);
		Assert.Equal("started", events[0]);
		Assert.True(progress.Count > 1 && progress.Last() > progress.First());
		Assert.Equal(progress.OrderBy(p => p), progress);
		Assert.True(events.IndexOf("completed") > events.LastIndexOf("progress"));
	}

	/// <summary>
	/// After the async load completes once, the loader is destroyed. A scene then loaded directly
	/// through SceneManager must not add another completed.
	/// </summary>
	[Fact]
	public void AnAsyncLoadCompletesOnceAndADestroyedLoaderNoMore() {
		loader.LoadLevelAsync("reception", LoadSceneMode.Additive);
		Player.RunSeconds(0.5f);
		Assert.Single(events, "completed");
		Object.Destroy(loader.gameObject);
		Player.Frame();
		SceneManager.LoadScene("office", LoadSceneMode.Additive);
		Player.Frame();
		Assert.Single(events, "completed");
	}
}
