using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("villain")]
public class VillainData
{
    #region Fields
    [UnityEngine.SerializeField] private string id;
    [UnityEngine.SerializeField] private int hoursSubstraction;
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
    /// Gets or sets the hours substraction.
    /// </summary>
    /// <value>The hours substraction.</value>
    [XmlAttribute("hours_substraction")]
    public int HoursSubstraction
    {
        get
        {
            return this.hoursSubstraction;
        }

        set
        {
            this.hoursSubstraction = value;
        }
    }
    #endregion
}
