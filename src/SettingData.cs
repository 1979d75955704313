using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The data of the XML node "setting": &lt;setting id="score"&gt;10&lt;/setting&gt;.
/// </summary>
[System.Serializable]
[XmlRoot("setting")]
public class SettingData
{
    #region Fields
    // <setting id="">
    [SerializeField] private string id;
    [SerializeField] private string value;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public string Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    /// <summary>
    /// Gets or sets the raw value.
    /// </summary>
    /// <value>The value.</value>
    [XmlText]
    public string Value
    {
        get { return this.value; }
        set { this.value = value; }
    }
    #endregion

    #region Operators
    public static explicit operator float(SettingData setting)
    {
        return new ConfigDataParam(setting.id, setting.value);
    }

    public static explicit operator int(SettingData setting)
    {
        return new ConfigDataParam(setting.id, setting.value);
    }

    public static explicit operator int[](SettingData setting)
    {
        return new ConfigDataParam(setting.id, setting.value);
    }
    #endregion
}
