using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("phase_one")]
public class PhaseOneData : PhaseData
{
    #region Fields
    [SerializeField] private VideoData video;
    [SerializeField] private List<SceneData> scenes;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the video.
    /// </summary>
    /// <value>The video.</value>
    [XmlElement("video")]
    public VideoData Video
    {
        get
        {
            return this.video;
        }
        set
        {
            this.video = value;
        }
    }

    /// <summary>
    /// Gets or sets the scenes.
    /// </summary>
    /// <value>The scenes.</value>
    [XmlArray("scenes")]
    [XmlArrayItem("scene")]
    public List<SceneData> Scenes
    {
        get
        {
            return this.scenes;
        }
        set
        {
            this.scenes = value;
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
            score += this.scenes.SelectMany(s => s.InteractiveObjects).Sum(i => i.Score);
            return score;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the scene.
    /// </summary>
    /// <returns>The scene.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="target">Target.</param>
    public SceneData GetScene(string id, string target)
    {
        return this.scenes.FirstOrDefault(s => s.Id.Equals(id) && s.Target.Equals(target));
    }
    #endregion
}
