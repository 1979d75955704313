using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Maps a Config file with logical paths, configuration and parameters.
/// </summary>
[Serializable]
[XmlRoot("config", Namespace = "")]
public class ConfigData {
    [Serializable]
    public class ConfigSetting {
        [SerializeField]
        private string name;
        [SerializeField]
        private string value;

		[XmlAttribute("name")]
		public string Name {
            get { return name; }
            set { name = value; }
        }
    
		[XmlText()]
        public string Value {
            get { return value; }
            set { this.value = value; }
        }
    }
    
    [Serializable]
    public class ConfigVar {
        [SerializeField]
        private string name;
        [SerializeField]
        private string value;

		[XmlAttribute("name")]
		public string Name {
            get { return name; }
            set { name = value; }
        }

		[XmlText()]
        public string Value {
            get { return value; }
            set { this.value = value; }
        }
    }

    [Serializable]
    public class ConfigPath {
        [SerializeField]
        private string tag;
        [SerializeField]
        private string value;

		[XmlAttribute("tag")]
		public string Tag {
            get { return tag; }
            set { tag = value; }
        }
    
		[XmlText()]
        public string Value {
            get { return value; }
            set {this.value = value; }
        }
    }
    
    [SerializeField]
    private ConfigSetting[] settings;
    [SerializeField]
    private ConfigVar[] vars;
    [SerializeField]
    private ConfigPath[] paths;
    [SerializeField]
    private ConfigPath[] expandedPaths;
    
    [XmlArray("settings")]
    [XmlArrayItem("setting", typeof(ConfigSetting))]
    public ConfigSetting[] Settings {
        get { return settings; }
        set { settings = value; }
    }
    
    [XmlArray("vars")]
    [XmlArrayItem("var", typeof(ConfigVar))]
    public ConfigVar[] Vars {
        get { return vars; }
        set { vars = value; }
    }
    
    [XmlArray("paths")]
    [XmlArrayItem("path", typeof(ConfigPath))]
    public ConfigPath[] Paths {
        get { return paths; }
        set { paths = value; }
    }

    [XmlIgnore]
    public ConfigPath[] ExpandedPaths {
        get { return expandedPaths; }
        set { expandedPaths = value; }
    }

    /// <summary>
    /// Adds a new setting with value.
    /// </summary>
    /// <param name="name">The setting name.</param>
    /// <param name="value">The setting value.</param>
    public void AddSetting(string name, string value) {
        List<ConfigSetting> settings = (this.settings != null) ? this.settings.ToList() : new List<ConfigSetting>();
        settings.Add(new ConfigSetting() { Name = name, Value = value });
        this.settings = settings.ToArray();
    }

    /// <summary>
    /// Adds a new var with value.
    /// </summary>
    /// <param name="name">The setting name.</param>
    /// <param name="value">The setting value.</param>
    public void AddVar(string name, string value) {
        List<ConfigVar> vars = (this.vars != null) ? this.vars.ToList() : new List<ConfigVar>();
        vars.Add(new ConfigVar() { Name = name, Value = value });
        this.vars = vars.ToArray();
    }

    /// <summary>
    /// Adds a new path with value.
    /// </summary>
    /// <param name="tag">The path tag.</param>
    /// <param name="value">The path value.</param>
    public void AddPath(string tag, string value) {
        List<ConfigPath> paths = (this.expandedPaths != null) ? this.expandedPaths.ToList() : new List<ConfigPath>();
        paths.Add(new ConfigPath() { Tag = tag, Value = value });
        this.expandedPaths = paths.ToArray();
    }

    /// <summary>
    /// Returns a setting with associated name.
    /// </summary>
    /// <param name="name">The desired setting name to search for.</param>
    /// <returns>Corressponding value with string format.</returns>
    public ConfigSetting GetSetting(string name) {
        foreach (ConfigSetting setting in this.Settings ?? new ConfigSetting[0]) {
            if (setting.Name == name) {
                return setting;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a var with associated name.
    /// </summary>
    /// <param name="name">The desired var name to search for.</param>
    /// <returns>Corressponding value with string format.</returns>
    public ConfigVar GetVar(string name) {
        return (from var in this.Vars ?? new ConfigVar[0] where var.Name == name select var).FirstOrDefault();
    }

    public void SetVar(string name, string value) {
        ConfigVar var = (from v in Vars ?? new ConfigVar[0] where v.Name == name select v).FirstOrDefault();
        if (var != null) {
            var.Value = value;
        }
    }

    /// <summary>
    /// Returns a system path from config file named as <c>tag</c> parsed with Tags.
    /// </summary>
    /// <param name="tag">The Tag to search for.</param>
    /// <returns>Corressponding value with string format.</returns>
    public ConfigPath GetPath(string tag) {
        return (this.ExpandedPaths != null) ? (from path in this.ExpandedPaths where path != null && path.Tag == tag select path).FirstOrDefault() : null;
    }
}
