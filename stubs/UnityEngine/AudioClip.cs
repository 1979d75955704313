// Stand-in for UnityEngine.AudioClip (Unity is not on this machine): a sound with its length in seconds; Resources
// reads the length from a WAV file's header.
using System.Text;

namespace UnityEngine {
	public sealed class AudioClip : Object {
		readonly float clipLength;

		internal AudioClip(string name, float length) {
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }

		// The length of a RIFF/WAVE file: the "data" chunk's size over the bytes a second from the "fmt " chunk;
		// null when it is not a WAV file.
		internal static AudioClip FromWav(string name, byte[] wav) {
			if (wav.Length < 12 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wav, 8, 4) != "WAVE")
				return null;
			int bytesPerSecond = 0;
			long dataSize = -1;
			int offset = 12;
			while (offset + 8 <= wav.Length) {
				string id = Encoding.ASCII.GetString(wav, offset, 4);
				long size = (uint)System.BitConverter.ToInt32(wav, offset + 4);
				if (id == "fmt " && offset + 22 <= wav.Length) {
					// channels (2 bytes at 10), sample rate (4 at 12), byte rate (4 at 16), block align (2 at 20)
					int sampleRate = System.BitConverter.ToInt32(wav, offset + 12);
					int blockAlign = System.BitConverter.ToInt16(wav, offset + 20);
					bytesPerSecond = sampleRate * blockAlign;
				}
				else if (id == "data") {
					dataSize = System.Math.Min(size, wav.Length - offset - 8);
				}
				// Chunks are padded to an even size.
				offset += 8 + (int)size + (int)(size & 1);
			}
			if (bytesPerSecond <= 0 || dataSize < 0)
				return null;
			return new AudioClip(name, (float)((double)dataSize / bytesPerSecond));
		}
	}
}
