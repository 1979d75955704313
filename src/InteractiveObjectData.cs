using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class InteractiveObjectData
{
    #region Fields
    // <character id>
    // <object id>
    [UnityEngine.SerializeField] private string id;
    // target attribute
    [UnityEngine.SerializeField] private string target;
    // state attribute
    [UnityEngine.SerializeField] private string state;
    // vulnerability attribute
    [UnityEngine.SerializeField] private VulnerabilityType vulnerability;
    // score attribute
    [UnityEngine.SerializeField] private float score;
    // <dialog> elements
    [UnityEngine.SerializeField] private List<DialogData> dialogs;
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
    /// Gets or sets the state.
    /// </summary>
    /// <value>The state.</value>
    [XmlAttribute("state")]
    public string State
    {
        get
        {
            return this.state;
        }

        set
        {
            this.state = value;
        }
    }

    /// <summary>
    /// Gets or sets the vulnerability.
    /// </summary>
    /// <value>The vulnerability.</value>
    [XmlAttribute("vulnerability")]
    public VulnerabilityType Vulnerability
    {
        get
        {
            return this.vulnerability;
        }

        set
        {
            this.vulnerability = value;
        }
    }

    /// <summary>
    /// Gets or sets the score.
    /// </summary>
    /// <value>The score.</value>
    [XmlAttribute("score")]
    public float Score
    {
        get
        {
            return this.score;
        }

        set
        {
            this.score = value;
        }
    }

    [XmlElement("dialog")]
    public List<DialogData> Dialogs
    {
        get { return this.dialogs; }
        set { this.dialogs = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="InteractiveObjectData"/> is target.
    /// </summary>
    /// <value><c>true</c> if is target; otherwise, <c>false</c>.</value>
    public bool IsTarget
    {
        get { return this.Vulnerability == VulnerabilityType.High; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance emit score.
    /// </summary>
    /// <value><c>true</c> if emit score; otherwise, <c>false</c>.</value>
    public bool EmitScore
    {
        get { return this.Vulnerability != VulnerabilityType.None && this.Score > 0f; }
    }
    #endregion

    #region Enums
    public enum VulnerabilityType
    {
        [XmlEnum("low")]
        Low,
        [XmlEnum("medium")]
        Medium,
        [XmlEnum("high")]
        High,
        [XmlEnum("none")]
        None = -1
    }
    #endregion
}
