/*
 * Holds one selectable character trait, read from XML as an integer id attribute and a localized
 * name element, which Data looks up by id.
 */
using System.Xml.Serialization;

[System.Serializable]
public class CharacterFeatureData
{
    #region Fields
    [UnityEngine.SerializeField] private int id;
    [UnityEngine.SerializeField] private I18nBaseString name;
    #endregion

    #region Properties
    [XmlAttribute("id")]
    public int Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    [XmlElement("name")]
    public I18nBaseString Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
    #endregion
}
