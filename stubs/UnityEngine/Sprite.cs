// Stand-in for UnityEngine.Sprite (Unity is not on this machine): a rectangle of a texture; Resources makes one
// over the whole of a PNG.
namespace UnityEngine {
	public sealed class Sprite : Object {
		readonly Rect spriteRect;

		internal Sprite(Rect rect) {
			spriteRect = rect;
		}

		public Rect rect { get { return spriteRect; } }
	}
}
