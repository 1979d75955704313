using System.Xml.Serialization;

/// <summary>
/// The data of the XML node "location".
/// </summary>
[System.Serializable]
[XmlRoot("location")]
public class LocationData
{
    #region Fields
    // <location id="id">
    [UnityEngine.SerializeField] private int id;
    [UnityEngine.SerializeField] private HintData hint;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the identifier.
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
    /// Gets or sets the hint.
    /// </summary>
    /// <value>The hint.</value>
    [XmlElement("hint")]
    public HintData Hint
    {
        get
        {
            return this.hint;
        }

        set
        {
            this.hint = value;
        }
    }
    #endregion
}
