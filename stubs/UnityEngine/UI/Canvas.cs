// Stand-in for UnityEngine.Canvas and RenderMode (Unity is not on this machine): the root of a UI, with its
// render mode, the camera a camera-space canvas is seen through and the scale of its units to pixels.
namespace UnityEngine {
	public enum RenderMode {
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1
	}

	public sealed class Canvas : Behaviour {
		[SerializeField]
		RenderMode mode = RenderMode.ScreenSpaceOverlay;
		[SerializeField]
		Camera camera_;
		[SerializeField]
		float scale = 1f;

		public RenderMode renderMode {
			get { return mode; }
			set { mode = value; }
		}

		public Camera worldCamera {
			get { return camera_; }
			set { camera_ = value; }
		}

		public float scaleFactor {
			get { return scale; }
		}
	}
}
