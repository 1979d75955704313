using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class PhaseTwoData : PhaseData
{
    #region Fields
    [SerializeField] private BackgroundData background;
    [SerializeField] private List<MeasurementData> measurements;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the background.
    /// </summary>
    /// <value>The background.</value>
    [XmlElement("background")]
    public BackgroundData Background
    {
        get
        {
            return this.background;
        }
        set
        {
            this.background = value;
        }
    }

    /// <summary>
    /// Gets or sets the measurements.
    /// </summary>
    /// <value>The measurements.</value>
    [XmlArray("measurements")]
    [XmlArrayItem("measurement")]
    public List<MeasurementData> Measurements
    {
        get
        {
            return this.measurements;
        }
        set
        {
            this.measurements = value;
        }
    }

    /// <summary>
    /// Gets the maximum score.
    /// </summary>
    /// <value>The maximum score.</value>
    public override float MaximumScore
    {
        get
        {
            float score = base.MaximumScore;
            score += this.measurements.Sum(m => m.Score);
            return score;
        }
    }
    #endregion
}
