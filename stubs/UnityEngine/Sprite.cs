// Stand-in for UnityEngine.Sprite (Unity is not on this machine): a rectangle of a texture; Resources makes one
// over the whole of a PNG.
namespace UnityEngine {
	public sealed class Sprite : Object {
		readonly Texture2D spriteTexture;
		readonly Rect spriteRect;

		internal Sprite(Texture2D texture, Rect rect) {
			spriteTexture = texture;
			spriteRect = rect;
		}

		public Texture2D texture { get { return spriteTexture; } }
		public Rect rect { get { return spriteRect; } }
	}
}
