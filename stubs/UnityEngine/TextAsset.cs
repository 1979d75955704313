// Stand-in for UnityEngine.TextAsset (Unity is not on this machine): a text or binary file that Resources reads.
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		readonly byte[] data;

		internal TextAsset(string name, byte[] data) {
			this.name = name;
			this.data = data;
		}

		// The bytes as UTF-8, without a byte order mark.
		public string text {
			get {
				int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, start, data.Length - start);
			}
		}

		public override string ToString() { return text; }
	}
}
