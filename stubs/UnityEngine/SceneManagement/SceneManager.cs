// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity is not on this machine). No scene files exist: a scene
// is a named entry in the stand-in's build list, which starts with the game's scene "main" (index 0), loaded, as the
// engine starts it; a name not yet in the list joins it with the next index. Loading changes which scenes are loaded
// and raises sceneLoaded; the objects of the tree are not scene contents here and stay. LoadScene completes in the
// next frame, as in the engine; LoadSceneAsync over four frames (progress 0.3, 0.6, 0.9, then done).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		const int AsyncFrames = 4;

		static readonly List<string> build = new List<string> { "main" };
		// Build indexes of the loaded scenes, in load order.
		static readonly List<int> loaded = new List<int> { 0 };

		class Load {
			public int index;
			public LoadSceneMode mode;
			public AsyncOperation operation;
			public int frames;
		}

		static readonly List<Load> pending = new List<Load>();
		static Loading loading;

		// Runs the pending loads from the frame loop.
		class Loading : MonoBehaviour {
			void Update() {
				foreach (Load load in pending.ToArray()) {
					load.frames++;
					int needed = load.operation != null ? AsyncFrames : 1;
					if (load.frames < needed) {
						load.operation.progress = 0.9f * load.frames / (AsyncFrames - 1);
						continue;
					}
					pending.Remove(load);
					Complete(load);
				}
			}
		}

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static string NameOf(int index) {
			return index >= 0 && index < build.Count ? build[index] : null;
		}

		internal static bool IsLoaded(int index) {
			return loaded.Contains(index);
		}

		internal static bool InBuild(int index) {
			return index >= 0 && index < build.Count;
		}

		internal static bool InBuild(string name) {
			return build.Contains(name);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) {
			Start(sceneBuildIndex, mode, null);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode) {
			Start(IndexOf(sceneName), mode, null);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) {
			return Start(sceneBuildIndex, mode, new AsyncOperation());
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
			return Start(IndexOf(sceneName), mode, new AsyncOperation());
		}

		// Unloads a loaded scene now; the last loaded scene stays. True when it was unloaded.
		public static bool UnloadScene(int sceneBuildIndex) {
			if (!loaded.Contains(sceneBuildIndex) || loaded.Count == 1)
				return false;
			loaded.Remove(sceneBuildIndex);
			return true;
		}

		public static bool UnloadScene(string sceneName) {
			return UnloadScene(build.IndexOf(sceneName));
		}

		static int IndexOf(string sceneName) {
			if (!build.Contains(sceneName))
				build.Add(sceneName);
			return build.IndexOf(sceneName);
		}

		static AsyncOperation Start(int index, LoadSceneMode mode, AsyncOperation operation) {
			if (!InBuild(index)) {
				Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			if (loading == null) {
				var driver = new GameObject("[SceneManager]");
				driver.hideFlags = HideFlags.HideInHierarchy;
				loading = driver.AddComponent<Loading>();
			}
			pending.Add(new Load { index = index, mode = mode, operation = operation });
			return operation;
		}

		static void Complete(Load load) {
			if (load.mode == LoadSceneMode.Single)
				loaded.Clear();
			if (!loaded.Contains(load.index))
				loaded.Add(load.index);
			if (load.operation != null) {
				load.operation.progress = 1f;
				load.operation.isDone = true;
			}
			if (sceneLoaded != null)
				sceneLoaded(new Scene(load.index), load.mode);
		}
	}
}
