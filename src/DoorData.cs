using System.Xml.Serialization;

/// <summary>
/// The data of the XML node "door".
/// </summary>
[System.Serializable]
[XmlRoot("door")]
public class DoorData
{
    #region Fields
    // <door id="" scene_id="" target=""
    [UnityEngine.SerializeField] private string id;
    [UnityEngine.SerializeField] private string sceneId;
    [UnityEngine.SerializeField] private string target;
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
    /// Gets or sets the scene identifier.
    /// </summary>
    /// <value>The scene identifier.</value>
    [XmlAttribute("scene_id")]
    public string SceneId
    {
        get
        {
            return this.sceneId;
        }
        set
        {
            this.sceneId = value;
        }
    }

    /// <summary>
    /// Gets or sets the target.
    /// </summary>
    /// <value>The target.</value>
    [XmlAttribute("target")]
    public string Target
    {
        get
        {
            return this.target;
        }
        set
        {
            this.target = value;
        }
    }
    #endregion
}
