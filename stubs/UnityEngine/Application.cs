// Stand-in for UnityEngine.Application (Unity is not on this machine): the game runs as in the editor on Linux;
// the data folders sit beside the exe and under the user's config folder; Quit ends the stand-in's frame loop.
using System;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Application {
		// The company name when the project sets none.
		const string CompanyName = "DefaultCompany";

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		public static bool isEditor { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }

		// The folder of the exe.
		public static string dataPath {
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
		}

		public static string streamingAssetsPath {
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		// <config>/unity3d/<company>/<product>, where <config> is XDG_CONFIG_HOME or HOME/.config; made when missing.
		public static string persistentDataPath {
			get {
				string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty(config))
					config = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
				string path = Path.Combine(config, "unity3d", CompanyName, productName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// <temp>/<company>/<product>; made when missing.
		public static string temporaryCachePath {
			get {
				string path = Path.Combine(Path.GetTempPath(), CompanyName, productName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The name of the program that runs (Game for Game.exe).
		static string productName {
			get {
				Assembly entry = Assembly.GetEntryAssembly();
				return entry != null ? entry.GetName().Name : "Game";
			}
		}

		// Scenes are not streamed here: a scene the stand-in knows is wholly there (1), any other is not (0).
		public static float GetStreamProgressForLevel(int levelIndex) {
			return SceneManager.InBuild(levelIndex) ? 1f : 0f;
		}

		public static float GetStreamProgressForLevel(string levelName) {
			return SceneManager.InBuild(levelName) ? 1f : 0f;
		}

		// Saves the preferences, as the engine does on quitting, and ends the frame loop.
		public static void Quit() {
			PlayerPrefs.Save();
			Player.RequestQuit();
		}
	}
}
