using System.Xml.Serialization;

/// <summary>
/// The data of the XML node "case".
/// </summary>
[System.Serializable]
[XmlRoot("case")]
public class CaseDefinitionData
{
    #region Fields
    // <case id="">
    [UnityEngine.SerializeField] private int id;
    // <case relative_path="">
    [UnityEngine.SerializeField] private string relativePath;
    #endregion

    #region Properties
    /// <summary>
    /// The identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public int Id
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
    /// Gets or sets the relative path.
    /// </summary>
    /// <value>The relative path.</value>
    [XmlAttribute("relative_path")]
    public string RelativePath
    {
        get
        {
            return this.relativePath;
        }

        set
        {
            this.relativePath = value;
        }
    }
    #endregion
}
