/*
 * A Controller that loads one XML data file into TData. Load reads the first file that exists of:
 * the persistent copy, the local data folder, the streaming assets, then a TextAsset in Resources
 * ("{0}" in each relative path is the extension "xml"). The text goes through DecryptionHandler
 * when one is set, then ObjectXMLSerializer, then LoadData. Save writes the persistent copy
 * (encrypted with EncryptionHandler when one is set) and Delete removes it.
 */
using System;
using System.IO;
using UnityEngine;

public abstract class DataLoader<TSelf, TData> : Controller<TSelf> where TSelf : Loader where TData : class, new() {
	private const string Extension = "xml";

	[SerializeField]
	protected TData data;

	public TData Data {
		get { return data; }
	}

	public Func<string, string> EncryptionHandler { get; set; }
	public Func<string, string> DecryptionHandler { get; set; }

	public abstract string RelativeDataPath { get; }
	public abstract string RelativeResourcesPath { get; }
	public abstract string RelativeStreamingAssetsPath { get; }
	public abstract string RelativePersistentDataPath { get; }

	private string PersistentDataPath {
		get { return Path.Combine(Application.persistentDataPath, string.Format(RelativePersistentDataPath, Extension)); }
	}

	/// <summary>
	/// The same instance for every caller; the context is the caller's own object.
	/// </summary>
	public static TSelf GetInstance(GameObject context) {
		return GetInstance();
	}

	public override void Init() {
		InitCompleted();
	}

	public override void Load() {
		base.Load();

		string text = Read();
		if (text == null) {
			Debug.LogWarningFormat("[{0}] No data file found, starting from empty data.", GetType().Name);
			data = new TData();
			return;
		}

		if (DecryptionHandler != null) {
			text = DecryptionHandler(text);
		}
		LoadData(ObjectXMLSerializer<TData>.LoadString(text));
	}

	/// <summary>
	/// Stores the data read by Load.
	/// </summary>
	protected virtual void LoadData(TData data) {
		this.data = data;
	}

	public virtual void Save() {
		string text;
		ObjectXMLSerializer<TData>.SaveString(data, out text);
		if (EncryptionHandler != null) {
			text = EncryptionHandler(text);
		}

		string path = PersistentDataPath;
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	/// <summary>
	/// Removes the persistent copy and starts from empty data.
	/// </summary>
	public virtual void Delete() {
		if (File.Exists(PersistentDataPath)) {
			File.Delete(PersistentDataPath);
		}
		data = new TData();
	}

	public virtual void Unload() {
		data = null;
		Loaded = false;
	}

	protected void Error(string format, params object[] args) {
		LoadError(string.Format(format, args));
	}

	private string Read() {
		string[] paths = {
			PersistentDataPath,
			Path.Combine(DataLoaderBase.DataPathLocal, string.Format(RelativeDataPath, Extension)),
			Path.Combine(Application.streamingAssetsPath, string.Format(RelativeStreamingAssetsPath, Extension))
		};
		foreach (string path in paths) {
			if (File.Exists(path)) {
				return File.ReadAllText(path);
			}
		}

		TextAsset asset = Resources.Load<TextAsset>(string.Format(RelativeResourcesPath, Extension));
		return asset != null ? asset.text : null;
	}
}
