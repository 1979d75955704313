using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("measurement")]
public class MeasurementData : SettingsData
{
    #region Constants
    private const string ScoreId = "score";
    #endregion

    #region Fields
    // <score>
    private float? score;
    [SerializeField] private int id;
    [SerializeField] private AnswerType answer;
    [SerializeField] private I18nBaseString text;
    #endregion

    #region Properties
    /// <summary>
    /// The amount of score that this measurement rewards.
    /// </summary>
    /// <value>The maximum score.</value>
    [XmlIgnore]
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
    /// Gets or sets the answer.
    /// </summary>
    /// <value>The answer.</value>
    [XmlAttribute("answer")]
    public AnswerType Answer
    {
        get
        {
            return this.answer;
        }

        set
        {
            this.answer = value;
        }
    }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>The text.</value>
    [XmlElement("text")]
    public I18nBaseString Text
    {
        get
        {
            return this.text;
        }

        set
        {
            this.text = value;
        }
    }
    #endregion

    #region Enums
    public enum AnswerType
    {
        [XmlEnum("correct")]
        Correct,
        [XmlEnum("incorrect")]
        Incorrect,
        [XmlEnum("indifferent")]
        Indifferent
    }
    #endregion
}
