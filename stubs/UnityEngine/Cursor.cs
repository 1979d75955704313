// Stand-in for UnityEngine.Cursor and CursorMode (Unity is not on this machine): SetCursor records the cursor image,
// its hot spot and mode; the stand-in draws no pointer, so nothing shows them.
namespace UnityEngine {
	public enum CursorMode {
		ForceSoftware = 1,
	}

	public static class Cursor {
		internal static Texture2D texture;
		internal static Vector2 hotspot;
		internal static CursorMode mode;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) {
			Cursor.texture = texture;
			Cursor.hotspot = hotspot;
			mode = cursorMode;
		}
	}
}
