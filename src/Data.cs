/*
 * Holds the game catalogue read from a root "data" element: videos, levels, cases, scene and city
 * definitions, and six lists of character traits. XmlSerializer fills each list through its public
 * property, with the XmlArray and XmlArrayItem pair naming the wrapper and child elements. The Get
 * methods search these lists linearly by id and return the first match or null, and the six trait
 * getters share one helper that also logs a missing id. Lookups assume the lists were populated
 * first, since FirstOrDefault throws ArgumentNullException on a null list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Wrapper for data.xml file.
/// </summary>
[System.Serializable]
[XmlRoot("data")]
public class Data
{
    #region Constants
    public const string trailerVideoId = "trailer";
    public const string endingVideoId = "ending";
    #endregion

    #region Fields
    /// <summary>
    /// Unity's SerializeField and the XmlSerializer property accessors share these backing fields,
    /// so either path sees the same lists.
    /// </summary>
    [SerializeField] private List<VideoData> videos;
    [SerializeField] private List<LevelData> levels;
    [SerializeField] private List<CaseDefinitionData> cases;
    [SerializeField] private List<SceneDefinitionData> scenes;
    [SerializeField] private List<CityDefinitionData> cities;
    [SerializeField] private List<CharacterFeatureData> genders;
    [SerializeField] private List<CharacterFeatureData> eyeColors;
    [SerializeField] private List<CharacterFeatureData> hairColors;
    [SerializeField] private List<CharacterFeatureData> hairTypes;
    [SerializeField] private List<CharacterFeatureData> skinTypes;
    [SerializeField] private List<CharacterFeatureData> accesories;
    #endregion

    #region Properties
    [XmlArray("videos")]
    [XmlArrayItem("video")]
    public List<VideoData> Videos
    {
        get { return this.videos; }
        set { this.videos = value; }
    }
    
    /// <summary>
    /// List of levels information.
    /// </summary>
    /// <value>The levels.</value>
    [XmlArray("levels")]
    [XmlArrayItem("level")]
    public List<LevelData> Levels
    {
        get
        {
            return this.levels;
        }
        set
        {
            this.levels = value;
        }
    }

    /// <summary>
    /// List of cases information.
    /// </summary>
    /// <value>The cases.</value>
    [XmlArray("cases")]
    [XmlArrayItem("case")]
    public List<CaseDefinitionData> Cases
    {
        get
        {
            return this.cases;
        }
        set
        {
            this.cases = value;
        }
    }

    [XmlArray("scenes")]
    [XmlArrayItem("scene")]
    public List<SceneDefinitionData> Scenes
    {
        get { return this.scenes; }
        set { this.scenes = value; }
    }

    [XmlArray("cities")]
    [XmlArrayItem("city")]
    public List<CityDefinitionData> Cities
    {
        get { return this.cities; }
        set { this.cities = value; }
    }

    [XmlArray("genders")]
    [XmlArrayItem("gender")]
    public List<CharacterFeatureData> Genders
    {
        get { return this.genders; }
        set { this.genders = value; }
    }

    [XmlArray("eye_colors")]
    [XmlArrayItem("eye_color")]
    public List<CharacterFeatureData> EyeColors
    {
        get { return this.eyeColors; }
        set { this.eyeColors = value; }
    }

    [XmlArray("hair_colors")]
    [XmlArrayItem("hair_color")]
    public List<CharacterFeatureData> HairColors
    {
        get { return this.hairColors; }
        set { this.hairColors = value; }
    }

    [XmlArray("hair_types")]
    [XmlArrayItem("hair_type")]
    public List<CharacterFeatureData> HairTypes
    {
        get { return this.hairTypes; }
        set { this.hairTypes = value; }
    }

    [XmlArray("skin_types")]
    [XmlArrayItem("skin_type")]
    public List<CharacterFeatureData> SkinTypes
    {
        get { return this.skinTypes; }
        set { this.skinTypes = value; }
    }

    /// <summary>
    /// The field keeps its own spelling, but the file must use the names from these attributes: an
    /// "accessories" wrapper holding "accessory" items.
    /// </summary>
    [XmlArray("accessories")]
    [XmlArrayItem("accessory")]
    public List<CharacterFeatureData> Accesories
    {
        get { return this.accesories; }
        set { this.accesories = value; }
    }
    #endregion

    #region Public methods
    public VideoData GetVideo(string id)
    {
        // Equals is called on each stored Id, so an entry with a null Id throws
        // NullReferenceException; with duplicate ids the earliest entry wins.
        return this.videos.FirstOrDefault(v => v.Id.Equals(id));
    }

    public SceneDefinitionData GetScene(string id)
    {
        // Matches on id only and ignores Target, so when several scenes share an id the first in
        // list order is returned whatever its target.
        return this.scenes.FirstOrDefault(s => s.Id.Equals(id));
    }

    /// <summary>
    /// Gets the scene.
    /// </summary>
    /// <returns>The scene.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="target">Target.</param>
    public SceneDefinitionData GetScene(string id, string target)
    {
        // Both comparisons are ordinal and case-sensitive; with scenes ("office","a") and
        // ("office","b"), GetScene("office","b") returns the second while GetScene("office")
        // returns the first.
        return this.scenes.FirstOrDefault(s => s.Id.Equals(id) && s.Target.Equals(target));
    }

    /// <summary>
    /// Gets the city.
    /// </summary>
    /// <returns>The city.</returns>
    /// <param name="id">Identifier.</param>
    public CityDefinitionData GetCity(string id)
    {
        return this.cities.FirstOrDefault(c => c.Id.Equals(id));
    }

    /// <summary>
    /// Gets the location.
    /// </summary>
    /// <returns>The location.</returns>
    /// <param name="cityId">City identifier.</param>
    /// <param name="locationId">Location identifier.</param>
    public LocationDefinitionData GetLocation(string cityId, int locationId)
    {
        CityDefinitionData city = this.GetCity(cityId);
        // The ?. makes an unknown city yield null instead of throwing; an unknown location id also
        // yields null, so a null result alone does not say which lookup failed.
        return city?.Locations.FirstOrDefault(l => l.Id == locationId);
    }

    public I18nBaseString GetGender(int id)
    {
        // Each trait getter returns the Name of the matching entry, or null after the helper logs
        // an error when no entry has that id.
        return Data.GetFeatureData(this.genders, id)?.Name;
    }

    public I18nBaseString GetEyeColor(int id)
    {
        return Data.GetFeatureData(this.eyeColors, id)?.Name;
    }

    public I18nBaseString GetHairColor(int id)
    {
        return Data.GetFeatureData(this.hairColors, id)?.Name;
    }

    public I18nBaseString GetHairType(int id)
    {
        return Data.GetFeatureData(this.hairTypes, id)?.Name;
    }

    public I18nBaseString GetSkinType(int id)
    {
        return Data.GetFeatureData(this.skinTypes, id)?.Name;
    }

    public I18nBaseString GetAccessory(int id)
    {
        return Data.GetFeatureData(this.accesories, id)?.Name;
    }

    private static T GetFeatureData<T>(List<T> list, int id) where T : CharacterFeatureData
    {
        // T is inferred from the list passed in, which is CharacterFeatureData for all six callers
        // here.
        T result = list.FirstOrDefault(c => c.Id == id);
        if (result == null)
        {
            // Logs but does not throw; for id 7 the message reads No feature found with id '7'.
            // The null then flows back through the callers' ?. operator.
            UnityEngine.Debug.LogErrorFormat("No feature found with id '{0}'.", id);
        }
        return result;
    }
    #endregion
}
