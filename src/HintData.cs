using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The data of the XML node "hint".
/// </summary>
[System.Serializable]
[XmlRoot("hint")]
public class HintData : SettingsData
{
    #region Constants
    private const string ScoreId = "score";
    #endregion

    #region Fields
    // <score>
    private float? score;
    // <hint id="">
    [SerializeField] private int id;
    // <dialog>
    [SerializeField] private List<DialogData> dialogs;
    // <conditions>
    [SerializeField] private List<ConditionType> conditions;
    #endregion

    #region Properties
    /// <summary>
    /// The amount of score that this hint rewards.
    /// </summary>
    /// <value>The maximum score.</value>
    public float Score
    {
        get
        {
            if (!this.score.HasValue)
            {
                this.score = (float)this.GetSetting(ScoreId);
            }
            return this.score.Value;
        }
    }

    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [XmlAttribute("id")]
    public int Id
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
    /// Gets or sets the dialogs.
    /// </summary>
    /// <value>The dialogs.</value>
    [XmlElement("dialog")]
    public List<DialogData> Dialogs
    {
        get
        {
            return this.dialogs;
        }

        set
        {
            this.dialogs = value;
        }
    }

    /// <summary>
    /// Gets or sets the conditions.
    /// </summary>
    /// <value>The conditions.</value>
    [XmlArray("conditions")]
    [XmlArrayItem("condition")]
    public List<ConditionType> Conditions
    {
        get
        {
            return this.conditions;
        }

        set
        {
            this.conditions = value;
        }
    }
    #endregion

    #region Enums
    public enum ConditionType
    {
        [XmlEnum("finish_phase")]
        FinishPhase,
        [XmlEnum("overview")]
        Overview
    }
    #endregion
}
