// Stand-in for UnityEngine.Input (Unity is not on this machine): the player's `key` command presses a key,
// which is down and held for the next frame only.
using System.Collections.Generic;

namespace UnityEngine {
	public static partial class Input {
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(key);
		}

		public static bool GetKey(KeyCode key) {
			return pressed.Contains(key);
		}

		// Marks the key down for the frame that runs next.
		internal static void Press(KeyCode key) {
			pressed.Add(key);
		}

		// Called by Player.Frame at the end of each frame: the pressed keys are released.
		internal static void EndFrame() {
			pressed.Clear();
		}
	}
}
