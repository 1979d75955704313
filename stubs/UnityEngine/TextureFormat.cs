// Stand-in for UnityEngine.TextureFormat (Unity is not on this machine): the pixel formats the game names, with the engine's values.
namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3,
		ARGB32 = 5,
		DXT5 = 12,
		PVRTC_RGB4 = 32,
		PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34,
		ATC_RGB4 = 35,
		ATC_RGBA8 = 36,
		ETC2_RGBA8 = 47,
	}
}
