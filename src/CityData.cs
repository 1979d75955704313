using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("city")]
public class CityData
{
    #region Fields
    // <city id=""
    [UnityEngine.SerializeField] private string id;
    [UnityEngine.SerializeField] private List<LocationData> locations;
    [UnityEngine.SerializeField] private List<ConnectionData> connections;
    [UnityEngine.SerializeField] private bool correct;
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

    [XmlArray("locations")]
    [XmlArrayItem("location")]
    public List<LocationData> Locations
    {
        get { return this.locations; }
        set { this.locations = value; }
    }

    [XmlArray("connections")]
    [XmlArrayItem("connection")]
    public List<ConnectionData> Connections
    {
        get { return this.connections; }
        set { this.connections = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CityData"/> is correct.
    /// </summary>
    /// <value><c>true</c> if correct; otherwise, <c>false</c>.</value>
    [XmlAttribute("correct")]
    public bool Correct
    {
        get
        {
            return this.correct;
        }

        set
        {
            this.correct = value;
        }
    }
    #endregion
}
