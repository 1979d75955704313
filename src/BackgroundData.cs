using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("background")]
public class BackgroundData
{
    #region Fields
    [UnityEngine.SerializeField] private string id;
    [UnityEngine.SerializeField] private string target;
    [UnityEngine.SerializeField] private string color;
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

    /// <summary>
    /// Gets or sets the color.
    /// </summary>
    /// <value>The color.</value>
    [XmlAttribute("color")]
    public string Color
    {
        get
        {
            return this.color;
        }

        set
        {
            this.color = value;
        }
    }
    #endregion
}
