// Stand-in for UnityEngine.SceneManagement.Scene (Unity is not on this machine): a handle on one of the scenes the
// stand-in's SceneManager keeps by name and build index.
namespace UnityEngine.SceneManagement {
	public struct Scene {
		// The build index, -1 for no scene.
		readonly int index;

		internal Scene(int buildIndex) {
			index = buildIndex;
		}

		public string name { get { return SceneManager.NameOf(index); } }
		public int buildIndex { get { return index; } }
		public bool isLoaded { get { return SceneManager.IsLoaded(index); } }
	}
}
