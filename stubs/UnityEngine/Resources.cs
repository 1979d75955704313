// Stand-in for UnityEngine.Resources (Unity is not on this machine): loads Resources/<path>.<ext> from beside the exe.
// Text files (.txt .html .htm .xml .bytes .json .csv .yaml .fnt) give a TextAsset, .png a Texture2D or a Sprite over
// the whole image (with the PNG's real size), .wav an AudioClip (with the WAV's real length); a missing file or one
// of another type gives null. The same file and type gives the same object again while it lives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Resources {
		static readonly string[] textExtensions = { ".txt", ".html", ".htm", ".xml", ".bytes", ".json", ".csv", ".yaml", ".fnt" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object {
			return (T)Load(path, typeof(T));
		}

		static Object Load(string path, Type type) {
			string file = Path.Combine(Application.dataPath, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			if (!Directory.Exists(folder))
				return null;
			string name = Path.GetFileName(file);
			foreach (string candidate in Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal)) {
				string key = candidate + "|" + type.FullName;
				Object asset;
				if (loaded.TryGetValue(key, out asset) && asset != null)
					return asset;
				asset = Read(candidate, name, type);
				if (asset != null) {
					loaded[key] = asset;
					return asset;
				}
			}
			return null;
		}

		static Object Read(string file, string name, Type type) {
			string extension = Path.GetExtension(file).ToLowerInvariant();
			Object asset = null;
			if (textExtensions.Contains(extension) && type.IsAssignableFrom(typeof(TextAsset))) {
				asset = new TextAsset(name, File.ReadAllBytes(file));
			}
			else if (extension == ".png" && (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite))) {
				Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file));
				if (texture != null) {
					texture.name = name;
					asset = texture;
					if (type == typeof(Sprite))
						asset = new Sprite(new Rect(0f, 0f, texture.width, texture.height)) { name = name };
				}
			}
			else if (extension == ".wav" && type.IsAssignableFrom(typeof(AudioClip))) {
				asset = AudioClip.FromWav(name, File.ReadAllBytes(file));
			}
			return asset;
		}
	}
}
