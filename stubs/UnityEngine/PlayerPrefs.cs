// Stand-in for UnityEngine.PlayerPrefs (Unity is not on this machine): int, float and string preferences kept
// in memory and saved as JSON to the file "prefs" in Application.persistentDataPath (read back on first use;
// a changed persistentDataPath, e.g. another HOME, reads that folder's file).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		class Values {
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static Values values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs"); } }

		static Values Current {
			get {
				string path = FilePath;
				if (values == null || loadedFrom != path) {
					values = File.Exists(path) ? JsonConvert.DeserializeObject<Values>(File.ReadAllText(path)) : new Values();
					loadedFrom = path;
				}
				return values;
			}
		}

		public static bool HasKey(string key) {
			Values v = Current;
			return v.ints.ContainsKey(key) || v.floats.ContainsKey(key) || v.strings.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Current.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static float GetFloat(string key, float defaultValue) {
			float value;
			return Current.floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue) {
			string value;
			return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		// A key holds one value: setting it as one type drops a value of another type.
		public static void SetInt(string key, int value) {
			Values v = Current;
			v.floats.Remove(key);
			v.strings.Remove(key);
			v.ints[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values v = Current;
			v.ints.Remove(key);
			v.strings.Remove(key);
			v.floats[key] = value;
		}

		public static void SetString(string key, string value) {
			Values v = Current;
			v.ints.Remove(key);
			v.floats.Remove(key);
			v.strings[key] = value;
		}

		public static void Save() {
			Values v = Current;
			File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(v, Formatting.Indented));
		}
	}
}
