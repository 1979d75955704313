using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The user's saved progress, XML root "data".
/// </summary>
[System.Serializable]
[XmlRoot("data")]
public class UserData
{
    #region Fields
    [SerializeField] private List<UserCaseData> cases = new List<UserCaseData>();
    #endregion

    #region Properties
    [XmlArray("cases")]
    [XmlArrayItem("case")]
    public List<UserCaseData> Cases
    {
        get { return this.cases; }
        set { this.cases = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the case, or null when the user has no record of it.
    /// </summary>
    /// <returns>The case.</returns>
    /// <param name="id">Case identifier.</param>
    public UserCaseData GetCase(int id)
    {
        return this.cases.FirstOrDefault(c => c.Id == id);
    }

    /// <summary>
    /// Marks the phase of the case as completed, adding the case record when there is none.
    /// </summary>
    /// <param name="caseId">Case identifier.</param>
    /// <param name="phaseId">Phase identifier.</param>
    public void MarkAsCompleted(int caseId, int phaseId)
    {
        UserCaseData userCase = this.GetCase(caseId);
        if (userCase == null)
        {
            userCase = new UserCaseData(caseId);
            this.cases.Add(userCase);
        }
        userCase.GetPhase(phaseId).Completed = true;
    }

    public bool IsCompleted(int caseId, int phaseId)
    {
        UserCaseData userCase = this.GetCase(caseId);
        return userCase != null && userCase.GetPhase(phaseId).Completed;
    }

    /// <summary>
    /// True when the three phases of the case are completed.
    /// </summary>
    public bool IsCompleted(int caseId)
    {
        return this.IsCompleted(caseId, 1) && this.IsCompleted(caseId, 2) && this.IsCompleted(caseId, 3);
    }
    #endregion
}
