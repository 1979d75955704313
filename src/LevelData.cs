using System.Xml.Serialization;

/// <summary>
/// The data of the XML node "level" of the app data.
/// </summary>
[System.Serializable]
[XmlRoot("level")]
public class LevelData
{
    #region Fields
    // <level id="">
    [UnityEngine.SerializeField] private string id;
    #endregion

    #region Properties
    [XmlAttribute("id")]
    public string Id
    {
        get { return this.id; }
        set { this.id = value; }
    }
    #endregion
}
