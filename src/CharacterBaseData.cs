/*
 * Defines the XML shape shared by character entries: an id attribute plus localized name and
 * description elements, on top of whatever SettingsData supplies. CharacterData extends it with a
 * position element and is the type bound to a root "character" element.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class CharacterBaseData : SettingsData
{
    #region Fields
    [SerializeField] private string id;
    [SerializeField] private I18nBaseString name;
    [SerializeField] private I18nBaseString description;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public string Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    [XmlElement("name")]
    public I18nBaseString Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    [XmlElement("description")]
    public I18nBaseString Description
    {
        get { return this.description; }
        set { this.description = value; }
    }
    #endregion
}

/// <summary>
/// Only this subclass carries XmlRoot, so a standalone "character" document maps here, not to the
/// base class.
/// </summary>
[System.Serializable]
[XmlRoot("character")]
public class CharacterData : CharacterBaseData
{
    /// <summary>
    /// Being const, its value is compiled into each caller, so changing it means rebuilding those
    /// callers.
    /// </summary>
    public const string ChatColorId = "chat_color";

    #region Fields
    [SerializeField] private I18nBaseString position;
    #endregion

    #region Properties
    [XmlElement("position")]
    public I18nBaseString Position
    {
        get { return this.position; }
        set { this.position = value; }
    }
    #endregion
}
