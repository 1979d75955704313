using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("scene")]
public class SceneData
{
    #region Fields
    // <scene id>
    [SerializeField] private string id;
    // target attribute
    [SerializeField] private string target;
    [SerializeField] private List<DoorData> doors;
    [SerializeField] private List<InteractiveObjectData> interactiveObjects;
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

    [XmlArray("doors")]
    [XmlArrayItem("door")]
    public List<DoorData> Doors
    {
        get { return this.doors; }
        set { this.doors = value; }
    }

    [XmlArray("interactiveObjects")]
    [XmlArrayItem("character", typeof(InteractiveCharacterData))]
    [XmlArrayItem("object", typeof(InteractiveObjectData))]
    public List<InteractiveObjectData> InteractiveObjects
    {
        get { return this.interactiveObjects; }
        set { this.interactiveObjects = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Determines whether this instance has interactive object the specified id target.
    /// </summary>
    /// <returns><c>true</c> if this instance has interactive object the specified id target; otherwise, <c>false</c>.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="target">Target.</param>
    public bool HasInteractiveObject(string id, string target)
    {
        return this.GetInteractiveObject(id, target) != null;
    }

    /// <summary>
    /// Gets the interactive object.
    /// </summary>
    /// <returns>The interactive object.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="target">Target.</param>
    public InteractiveObjectData GetInteractiveObject(string id, string target)
    {
        return this.interactiveObjects != null ? this.interactiveObjects.FirstOrDefault(i => i.Id.Equals(id) && i.Target.Equals(target)) : null;
    }

    /// <summary>
    /// Gets the door.
    /// </summary>
    /// <returns>The door.</returns>
    /// <param name="id">Identifier.</param>
    public DoorData GetDoor(string id)
    {
        return this.doors != null ? this.doors.FirstOrDefault(d => d.Id.Equals(id)) : null;
    }
    #endregion
}
