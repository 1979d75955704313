// Issue 8, item 2: SceneLoader loads and unloads scenes by index and name and reports it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneHandle = UnityEngine.SceneManagement.Scene;
using Xunit;

public class SceneLoaderTests : GameTest {
	readonly List<string> events = new List<string>();
	readonly List<SceneHandle> loaded = new List<SceneHandle>();
	readonly SceneLoader loader;

	public SceneLoaderTests() {
		loader = Kit.Node("SceneLoader").AddComponent<SceneLoader>();
		loader.OnLevelLoadStarted += s => events.Add("started");
		loader.OnLevelUnloadStarted += s => events.Add("unload");
		loader.OnLevelLoadProgress += (s, p) => events.Add("progress " + p.ToString("0.0"));
		loader.OnLevelLoadCompleted += s => events.Add("completed");
	}

	void OnLoaded(SceneHandle scene, LoadSceneMode mode) {
		loaded.Add(scene);
	}

	[Fact]
	public void LoadByName_CompletesInTheNextFrameAndUnloadByNameUnloads() {
		SceneManager.sceneLoaded += OnLoaded;
		try {
			loader.LoadLevel("office", LoadSceneMode.Additive);
			Assert.Equal(new[] { "started" }, events);
			Player.Frame();
			Assert.Equal(new[] { "started", "completed" }, events);
			Assert.Equal("office", loaded[0].name);
			Assert.True(loaded[0].isLoaded);

			loader.UnloadLevel("office");
			Assert.Equal("unload", events[2]);
			Assert.False(loaded[0].isLoaded);
		}
		finally {
			SceneManager.sceneLoaded -= OnLoaded;
		}
	}

	[Fact]
	public void LoadAsyncByIndex_ReportsProgressEachFrameThenCompletesAndUnloadByIndexUnloads() {
		SceneManager.sceneLoaded += OnLoaded;
		try {
			loader.LoadLevel("reception", LoadSceneMode.Additive);
			Player.Frame();
			int index = loaded[0].buildIndex;
			loader.UnloadLevel(index);
			Assert.False(loaded[0].isLoaded);
			events.Clear();

			loader.LoadLevelAsync(index, LoadSceneMode.Additive);
			Player.RunSeconds(0.5f);
			Assert.Equal(new[] { "started", "progress 0.0", "progress 0.3", "progress 0.6", "progress 0.9", "completed" }, events.GetRange(0, 6));
			Assert.True(loaded[1].isLoaded);
			Assert.Equal(index, loaded[1].buildIndex);
		}
		finally {
			SceneManager.sceneLoaded -= OnLoaded;
		}
	}
}
