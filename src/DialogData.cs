using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The data of the XML node "dialog": a line of chat, who says it and what.
/// </summary>
[System.Serializable]
[XmlRoot("dialog")]
public class DialogData
{
    #region Fields
    // <dialog character_id="">
    [SerializeField] private string characterId;
    [SerializeField] private I18nBaseString text;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the identifier of the speaking character.
    /// </summary>
    /// <value>The character identifier.</value>
    [XmlAttribute("character_id")]
    public string CharacterId
    {
        get { return this.characterId; }
        set { this.characterId = value; }
    }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>The text.</value>
    [XmlElement("text")]
    public I18nBaseString Text
    {
        get { return this.text; }
        set { this.text = value; }
    }
    #endregion
}
