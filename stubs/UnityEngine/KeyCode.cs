// Stand-in for UnityEngine.KeyCode (Unity is not on this machine): the keys the game reads, with the engine's values
// (the digit rows are reached by number: Alpha0 is 48, Keypad0 is 256).
namespace UnityEngine {
	public enum KeyCode {
		Tab = 9,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		RightArrow = 275,
		LeftArrow = 276,
		RightControl = 305,
		LeftControl = 306,
	}
}
