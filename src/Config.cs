using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;
using System;

/// <summary>
/// Loads all data from <c>Config</c> and serves <c>ConfigData</c> for public
/// access.
/// </summary>
public class Config : DataLoader<Config, ConfigData> {
	
    public override string RelativeDataPath {
        get { return "config.{0}"; }
    }

    public override string RelativeResourcesPath {
        get { return "config"; }
    }

    public override string RelativeStreamingAssetsPath {
        get { return "config.{0}"; }
    }

    public override string RelativePersistentDataPath {
        get { return "config.{0}"; }
    }

    /// <summary>
    /// Loads all defaults paths and configurations for the Config Object overriden on load.
    /// </summary>
    private void LoadDefaults() {
        // Paths
        data.AddPath("data", DataLoaderBase.DataPathLocal);
        data.AddPath("dataPath", Application.dataPath); 
        data.AddPath("persistentDataPath", Application.persistentDataPath);
        data.AddPath("streamingAssetsPath", Application.streamingAssetsPath);
        data.AddPath("temporaryCachePath", Application.temporaryCachePath);
        
        // Settings
        // Platform Configuration
        if (!HasSetting(R.Setting.cursor)) {
            data.AddSetting(R.Setting.cursor, "true");
        }
        if (!HasSetting(R.Setting.resolution)) {
            data.AddSetting(R.Setting.resolution, string.Empty);
        }
        if (!HasSetting(R.Setting.fullscreen)) {
            data.AddSetting(R.Setting.fullscreen, string.Empty);
        }
        if (!HasSetting(R.Setting.quality)) {
            data.AddSetting(R.Setting.quality, string.Empty);
        }
    }
    
    /// <summary>
    /// Sets the Config Object and parses all paths, triggering <c>LoadCompleted</c> event when it is loaded.
    /// </summary>
    protected override void LoadData(ConfigData data) {
        this.data = data;

        // Load defaults
        LoadDefaults();

        // Parse paths
        foreach (ConfigData.ConfigPath path in data.Paths) {
            ConfigData.ConfigPath expPath = new ConfigData.ConfigPath();
            expPath.Tag = path.Tag;
            expPath.Value = ResolvePath(path.Value);
            data.AddPath(expPath.Tag, expPath.Value);
        }

        if (Application.isPlaying) {
            // Process game parameters
            DoSettings();

            LoadCompleted();
        }
        else {
            // Allow to access paths on Edit Mode.
        }
    }

    private void DoSettings() {

    }

    private string ResolvePath(string path) {
        string resolvedPath = path;

        // Resolve Tags $tag$
        Regex regexTags = new Regex(@"\$(?<tag>[^\$]+)\$");
        resolvedPath = regexTags.Replace(resolvedPath, (m) => {
            string tag = m.Groups["tag"].Value;
            ConfigData.ConfigPath expandedPath = data.ExpandedPaths.FirstOrDefault(p => p != null && p.Tag == tag);
            if (expandedPath != null) {
                return expandedPath.Value;
            }
            return tag;
        });

        // Normalize //
        resolvedPath = resolvedPath.Replace(@"\", "/").Replace("//", "/");

        // Format path (cross-platform)
        // "/" => First ocurrence
        // "//" => First ocurrence with retouch      
        Regex regexDoubleSlash = new Regex(@":/[^/]");
        resolvedPath = regexDoubleSlash.Replace(resolvedPath, (m) => {
            if (Application.platform == RuntimePlatform.OSXEditor || 
                Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer) {
                if (resolvedPath.StartsWith("file://")) {
                    return ":///" + m.Value[2];
                }
                else {
                    return "://" + m.Value[2];
                }
            }
            return "://" + m.Value[2]; 
        });
        if (Application.platform == RuntimePlatform.OSXEditor || 
            Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            if (resolvedPath.StartsWith("file://")) {
                resolvedPath = resolvedPath.Replace("file://", "file:///");
            }
        }

        return resolvedPath;
    }

    /// <summary>
    /// Checks if a system path named as <c>tag</c> exists on config file.
    /// </summary>
    public bool HasPath(string tag) {
        return !(data.GetPath(tag) == null);
    }

    /// <summary>
    /// Returns a system path named as <c>tag</c> on config file.
    /// </summary>
    /// <param name="tag">The name to search for.</param>
    /// <param name="www">If true the path is returned with WWW format, if false without &apos;file://&apos; at the beginning.</param>
    public string Path(string tag, bool www = true) {
        ConfigData.ConfigPath path = data.GetPath(tag);
        if (path != null) {
            return (www) ? path.Value : path.Value.Replace("file://", string.Empty);
        }
        Error("Path tagged \"{0}\", not found.", tag);
        return null;
    }

    /// <summary>
    /// Checks if a setting named as <c>name</c> exists on config file.
    /// </summary>
    public bool HasSetting(string name) {
        return !(data.GetSetting(name) == null);
    }

    /// <summary>
    /// Returns a system setting named as <c>name</c> on config file.
    /// </summary>
    /// <param name="name">The name to search for.</param>
    /// <returns>A ConfigDataParam with the result.</returns>
    private ConfigDataParam Setting(string name) {
        ConfigData.ConfigSetting setting = data.GetSetting(name);
        if (setting != null) {
            return new ConfigDataParam(name, (!string.IsNullOrEmpty(setting.Value)) ? setting.Value : string.Empty);
        }
        Error("Setting named \"{0}\", not found.", name);
        return new ConfigDataParam(name, string.Empty);
    }

    /// <summary>
    /// Checks if a var named as <c>name</c> exists on config file.
    /// </summary>
    public bool HasVar(string name) {
        return !(data.GetVar(name) == null);
    }

    /// <summary>
    /// Returns a system var named as <c>name</c> on config file.
    /// </summary>
    /// <param name="name">The name to search for.</param>
    /// <returns>A ConfigDataParam with the result.</returns>
    public ConfigDataParam Var(string name) {
        ConfigData.ConfigVar var = data.GetVar(name);
        if (var != null) {
            return new ConfigDataParam(name, (!string.IsNullOrEmpty(var.Value)) ? var.Value : string.Empty);
        }
        Error("Var named \"{0}\", not found.", name);
        return new ConfigDataParam(name, string.Empty);
    }

    /// <summary>
    /// Sets a var named as <c>name</c> exists on config file with a string value.
    /// </summary>
    public void SetVar(string name, string value) {
        data.SetVar(name, value);
    }
}
