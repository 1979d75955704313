using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The user's progress in one case, XML node "case".
/// </summary>
[System.Serializable]
[XmlRoot("case")]
public class UserCaseData
{
    #region Fields
    [SerializeField] private int id;
    [SerializeField] private UserCasePhaseData phaseOne = new UserCasePhaseData();
    [SerializeField] private UserCasePhaseData phaseTwo = new UserCasePhaseData();
    [SerializeField] private UserCasePhaseData phaseThree = new UserCasePhaseData();
    #endregion

    #region Constructors
    public UserCaseData()
    {
    }

    public UserCaseData(int id)
    {
        this.id = id;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the case identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public int Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    [XmlElement("phase_one")]
    public UserCasePhaseData PhaseOne
    {
        get { return this.phaseOne; }
        set { this.phaseOne = value; }
    }

    [XmlElement("phase_two")]
    public UserCasePhaseData PhaseTwo
    {
        get { return this.phaseTwo; }
        set { this.phaseTwo = value; }
    }

    [XmlElement("phase_three")]
    public UserCasePhaseData PhaseThree
    {
        get { return this.phaseThree; }
        set { this.phaseThree = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the phase: 1, 2 or 3; null for any other id.
    /// </summary>
    /// <returns>The phase.</returns>
    /// <param name="id">Phase identifier.</param>
    public UserCasePhaseData GetPhase(int id)
    {
        switch (id)
        {
            case 1:
                return this.phaseOne;
            case 2:
                return this.phaseTwo;
            case 3:
                return this.phaseThree;
            default:
                return null;
        }
    }
    #endregion
}
