using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Base of the data that carries a list of settings: &lt;settings&gt;&lt;setting id="score"&gt;10&lt;/setting&gt;&lt;/settings&gt;.
/// </summary>
[System.Serializable]
public class SettingsData
{
    #region Fields
    [SerializeField] private List<SettingData> settings = new List<SettingData>();
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the settings.
    /// </summary>
    /// <value>The settings.</value>
    [XmlArray("settings")]
    [XmlArrayItem("setting")]
    public List<SettingData> Settings
    {
        get { return this.settings; }
        set { this.settings = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the setting.
    /// </summary>
    /// <returns>The setting, or null when there is none with that id.</returns>
    /// <param name="id">Identifier.</param>
    public SettingData GetSetting(string id)
    {
        return this.settings.FirstOrDefault(s => s.Id.Equals(id));
    }
    #endregion
}
