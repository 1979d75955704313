// Stand-in for UnityEngine.Camera (Unity is not on this machine): the stand-in draws nothing, and a camera maps
// world units to screen pixels one to one.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return position;
		}
	}
}
