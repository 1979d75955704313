using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The data of the XML node "location" of a city in the app data.
/// </summary>
[System.Serializable]
[XmlRoot("location")]
public class LocationDefinitionData
{
    #region Fields
    // <location id="" travel_time="">
    [SerializeField] private int id;
    [SerializeField] private int travelTime;
    [SerializeField] private I18nBaseString name;
    #endregion

    #region Properties
    [XmlAttribute("id")]
    public int Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    [XmlAttribute("travel_time")]
    public int TravelTime
    {
        get { return this.travelTime; }
        set { this.travelTime = value; }
    }

    [XmlElement("name")]
    public I18nBaseString Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
    #endregion
}
