// Stand-in for UnityEngine.SystemInfo (Unity is not on this machine): a desktop machine's graphics, which take
// uncompressed and DXT textures but not the mobile compressed formats.
namespace UnityEngine {
	public static class SystemInfo {
		public static bool SupportsTextureFormat(TextureFormat format) {
			switch (format) {
			case TextureFormat.ARGB32:
			case TextureFormat.RGB24:
			case TextureFormat.DXT5:
				return true;
			default:
				return false;
			}
		}
	}
}
