using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Something the user has found or chosen, by id: &lt;hint id="1"/&gt;.
/// </summary>
[System.Serializable]
public class UserEntityData
{
    #region Fields
    [SerializeField] private string id;
    #endregion

    #region Constructors
    public UserEntityData()
    {
    }

    public UserEntityData(string id)
    {
        this.id = id;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public string Id
    {
        get { return this.id; }
        set { this.id = value; }
    }
    #endregion
}
