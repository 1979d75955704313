// Stand-in for UnityEngine.Texture (Unity is not on this machine): the base of images, with their size in pixels.
namespace UnityEngine {
	public class Texture : Object {
		internal int pixelWidth;
		internal int pixelHeight;

		public int width { get { return pixelWidth; } }
		public int height { get { return pixelHeight; } }
	}
}
