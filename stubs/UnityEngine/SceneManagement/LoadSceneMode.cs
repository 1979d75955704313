// Stand-in for UnityEngine.SceneManagement.LoadSceneMode (Unity is not on this machine): a load replaces the loaded
// scenes (Single) or joins them (Additive).
namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode {
		Single = 0,
		Additive = 1,
	}
}
