using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A suspect of the map phase, XML node "character": its features are the settings gender,
/// eye_color, hair_color, hair_type, skin_type (a feature id each) and accessory (a list of ids).
/// </summary>
[System.Serializable]
[XmlRoot("character")]
public class SuspectData : CharacterBaseData
{
    #region Fields
    [SerializeField] private string badgeId;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the badge identifier.
    /// </summary>
    /// <value>The badge identifier.</value>
    [XmlAttribute("badge_id")]
    public string BadgeId
    {
        get { return this.badgeId; }
        set { this.badgeId = value; }
    }
    #endregion
}
