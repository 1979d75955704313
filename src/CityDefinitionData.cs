using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("city")]
public class CityDefinitionData
{
    #region Fields
    // <city id=""
    [SerializeField] private string id;
    // city x attribute
    [SerializeField] private float x;
    // city y attribute
    [SerializeField] private float y;
    [SerializeField] private I18nBaseString name;
    [SerializeField] private List<LocationDefinitionData> locations;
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
    /// Gets or sets the x position.
    /// </summary>
    /// <value>The x position.</value>
    [XmlAttribute("x")]
    public float X
    {
        get
        {
            return this.x;
        }

        set
        {
            this.x = value;
        }
    }

    /// <summary>
    /// Gets or sets the y position.
    /// </summary>
    /// <value>The y position.</value>
    [XmlAttribute("y")]
    public float Y
    {
        get
        {
            return this.y;
        }

        set
        {
            this.y = value;
        }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    [XmlElement("name")]
    public I18nBaseString Name
    {
        get
        {
            return this.name;
        }

        set
        {
            this.name = value;
        }
    }

    [XmlArray("locations")]
    [XmlArrayItem("location")]
    public List<LocationDefinitionData> Locations
    {
        get { return this.locations; }
        set { this.locations = value; }
    }
    #endregion
}
