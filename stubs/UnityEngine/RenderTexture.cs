// Stand-in for UnityEngine.RenderTexture (Unity is not on this machine): an image a camera draws into, with its size (the depth buffer bits are not kept: nothing is drawn).
namespace UnityEngine {
	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) {
			pixelWidth = width;
			pixelHeight = height;
		}
	}
}
