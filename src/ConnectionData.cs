using System.Xml.Serialization;

/// <summary>
/// The data of the XML node "connection".
/// </summary>
[System.Serializable]
[XmlRoot("connection")]
public class ConnectionData : SettingsData
{
    #region Fields
    // <connection id=""
    [UnityEngine.SerializeField] private string id;
    // connection travel_time attribute
    [UnityEngine.SerializeField] private int travelTime;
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
    /// Gets or sets the travel time.
    /// </summary>
    /// <value>The travel time.</value>
    [XmlAttribute("travel_time")]
    public int TravelTime
    {
        get
        {
            return this.travelTime;
        }

        set
        {
            this.travelTime = value;
        }
    }
    #endregion
}
