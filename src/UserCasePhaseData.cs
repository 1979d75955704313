using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The user's progress in one phase of a case: unlocked hints, the objects found (phase one),
/// the measurements chosen (phase two), the locations visited and the time left (phase three).
/// </summary>
[System.Serializable]
public class UserCasePhaseData
{
    #region Fields
    [SerializeField] private bool completed;
    [SerializeField] private List<UserEntityData> hints = new List<UserEntityData>();
    [SerializeField] private List<UserEntityData> interactiveObjects = new List<UserEntityData>();
    [SerializeField] private List<UserEntityData> measurements = new List<UserEntityData>();
    [SerializeField] private List<UserEntityData> locations = new List<UserEntityData>();
    [SerializeField] private int remainingTime;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets a value indicating whether this phase is completed.
    /// </summary>
    /// <value><c>true</c> if completed; otherwise, <c>false</c>.</value>
    [XmlAttribute("completed")]
    public bool Completed
    {
        get { return this.completed; }
        set { this.completed = value; }
    }

    [XmlArray("hints")]
    [XmlArrayItem("hint")]
    public List<UserEntityData> Hints
    {
        get { return this.hints; }
        set { this.hints = value; }
    }

    [XmlArray("interactive_objects")]
    [XmlArrayItem("interactive_object")]
    public List<UserEntityData> InteractiveObjects
    {
        get { return this.interactiveObjects; }
        set { this.interactiveObjects = value; }
    }

    [XmlArray("measurements")]
    [XmlArrayItem("measurement")]
    public List<UserEntityData> Measurements
    {
        get { return this.measurements; }
        set { this.measurements = value; }
    }

    [XmlArray("locations")]
    [XmlArrayItem("location")]
    public List<UserEntityData> Locations
    {
        get { return this.locations; }
        set { this.locations = value; }
    }

    [XmlElement("remaining_time")]
    public int RemainingTime
    {
        get { return this.remainingTime; }
        set { this.remainingTime = value; }
    }
    #endregion
}
