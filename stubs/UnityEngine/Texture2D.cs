// Stand-in for UnityEngine.Texture2D (Unity is not on this machine): an image of width x height pixels. Nothing is drawn,
// so the pixels the game's own textures set and apply are not kept; a texture read from a PNG by Resources has the
// file's real size.
namespace UnityEngine {
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			pixelWidth = width;
			pixelHeight = height;
		}

		public void SetPixels(Color[] colors) {
		}

		public void Apply() {
		}

		// The size from a PNG file's header (the IHDR chunk after the 8-byte signature); null when it is not a PNG.
		internal static Texture2D FromPng(byte[] png) {
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (png.Length < 24)
				return null;
			for (int i = 0; i < signature.Length; i++)
				if (png[i] != signature[i])
					return null;
			if (png[12] != 'I' || png[13] != 'H' || png[14] != 'D' || png[15] != 'R')
				return null;
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
		}

		static int BigEndian(byte[] data, int offset) {
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}
	}
}
