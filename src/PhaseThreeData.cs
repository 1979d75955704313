using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class PhaseThreeData : PhaseData
{
    #region Fields
    [SerializeField] private int hoursLeft;
    [SerializeField] private VillainData villain;
    [SerializeField] private List<CityData> cities;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the hours left.
    /// </summary>
    /// <value>The hours left.</value>
    [XmlElement("hours_left")]
    public int HoursLeft
    {
        get
        {
            return this.hoursLeft;
        }

        set
        {
            this.hoursLeft = value;
        }
    }

    /// <summary>
    /// Gets or sets the villain.
    /// </summary>
    /// <value>The villain.</value>
    [XmlElement("villain")]
    public VillainData Villain
    {
        get
        {
            return this.villain;
        }

        set
        {
            this.villain = value;
        }
    }

    /// <summary>
    /// Gets or sets the cities.
    /// </summary>
    /// <value>The cities.</value>
    [XmlArray("cities")]
    [XmlArrayItem("city")]
    public List<CityData> Cities
    {
        get
        {
            return this.cities;
        }
        set
        {
            this.cities = value;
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
            score += this.cities.SelectMany(c => c.Locations).Sum(l => l.Hint.Score);
            return score;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Gets the location.
    /// </summary>
    /// <returns>The location.</returns>
    /// <param name="cityId">City identifier.</param>
    /// <param name="locationId">Location identifier.</param>
    public LocationData GetLocation(string cityId, int locationId)
    {
        CityData city = this.cities.FirstOrDefault(c => c.Id.Equals(cityId));
        return city?.Locations.FirstOrDefault(l => l.Id == locationId);
    }
    #endregion
}
