// Test support: every test starts from an empty stand-in scene, with its own config folder (so
// PlayerPrefs and the saved progress start empty), and leaves nothing behind.
using System;
using System.IO;
using UnityEngine;

public abstract class GameTest : IDisposable {
	protected readonly string ConfigFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigFolder);
		Player.Reset();
	}

	public void Dispose() {
		Player.Reset();
		if (Directory.Exists(ConfigFolder)) Directory.Delete(ConfigFolder, true);
	}
}
