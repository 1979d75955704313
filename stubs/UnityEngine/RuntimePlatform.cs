// Stand-in for UnityEngine.RuntimePlatform (Unity is not on this machine): the platforms the game asks about,
// and LinuxEditor, the one this stand-in runs as.
namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11,
		LinuxEditor = 16,
		WebGLPlayer = 17,
	}
}
