using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The data of a case file, XML node "case".
/// </summary>
[System.Serializable]
[XmlRoot("case")]
public class CaseData
{
    #region Fields
    // <case id="">
    [SerializeField] private int id;
    [SerializeField] private I18nBaseString name;
    [SerializeField] private I18nBaseString description;
    [SerializeField] private PhaseOneData phaseOne;
    [SerializeField] private PhaseTwoData phaseTwo;
    [SerializeField] private PhaseThreeData phaseThree;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public int Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    [XmlElement("name")]
    public I18nBaseString Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    [XmlElement("description")]
    public I18nBaseString Description
    {
        get { return this.description; }
        set { this.description = value; }
    }

    [XmlElement("phase_one")]
    public PhaseOneData PhaseOne
    {
        get { return this.phaseOne; }
        set { this.phaseOne = value; }
    }

    [XmlElement("phase_two")]
    public PhaseTwoData PhaseTwo
    {
        get { return this.phaseTwo; }
        set { this.phaseTwo = value; }
    }

    [XmlElement("phase_three")]
    public PhaseThreeData PhaseThree
    {
        get { return this.phaseThree; }
        set { this.phaseThree = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the phase: 1 scene, 2 mail, 3 map; null for any other id.
    /// </summary>
    /// <returns>The phase.</returns>
    /// <param name="id">Identifier.</param>
    public PhaseData GetPhase(int id)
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

    /// <summary>
    /// Gets the maximum score of a phase.
    /// </summary>
    /// <returns>The phase maximum score.</returns>
    /// <param name="id">Phase identifier.</param>
    public float GetPhaseMaximumScore(int id)
    {
        return this.GetPhase(id).MaximumScore;
    }
    #endregion
}
