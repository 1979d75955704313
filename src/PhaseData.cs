using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class PhaseData
{
    #region Fields
    // <phase id="id">
    [SerializeField] private int id;
    [SerializeField] private List<HintData> hints;
    #endregion

    #region Properties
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

    [XmlArray("hints")]
    [XmlArrayItem("hint")]
    public List<HintData> Hints
    {
        get { return this.hints; }
        set { this.hints = value; }
    }

    /// <summary>
    /// Gets the maximum score.
    /// </summary>
    /// <value>The maximum score.</value>
    public virtual float MaximumScore
    {
        get
        {
            return this.hints.Sum(h => h.Score);
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the available hints.
    /// </summary>
    /// <returns>The available hints.</returns>
    /// <param name="ids">Identifiers.</param>
    public IEnumerable<HintData> GetHints(IEnumerable<int> ids)
    {
        return this.hints.Where(h => ids.Contains(h.Id)).ToList();
    }
    #endregion
}
