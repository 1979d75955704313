using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The data of the XML node "scene" in the app data: its name and doors.
/// </summary>
[System.Serializable]
[XmlRoot("scene")]
public class SceneDefinitionData
{
    #region Fields
    // <scene id="" target="">
    [SerializeField] private string id;
    [SerializeField] private string target;
    [SerializeField] private I18nBaseString name;
    [SerializeField] private List<DoorData> doors;
    #endregion

    #region Properties
    [XmlAttribute("id")]
    public string Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    [XmlAttribute("target")]
    public string Target
    {
        get { return this.target; }
        set { this.target = value; }
    }

    [XmlElement("name")]
    public I18nBaseString Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    [XmlArray("doors")]
    [XmlArrayItem("door")]
    public List<DoorData> Doors
    {
        get { return this.doors; }
        set { this.doors = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the door.
    /// </summary>
    /// <returns>The door.</returns>
    /// <param name="id">Identifier.</param>
    public DoorData GetDoor(string id)
    {
        return this.doors.FirstOrDefault(d => d.Id.Equals(id));
    }
    #endregion
}
