/*
 * Holds the suspects read from XML together with a search filter of six feature indices.
 * FilteredCharacters applies every index at once: -1 lets any suspect through, and any other value
 * must equal that suspect's setting, read through SettingData's int cast. Accessories are the
 * exception, since that setting is a list that must contain the index. The filter fields are never
 * serialized, so each loaded instance starts unfiltered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Wrapper for the suspects file and the search filter over it. Each index holds a feature id,
/// or -1 for any.
/// </summary>
[System.Serializable]
[XmlRoot("data")]
public class SuspectsData : CharactersBaseData<SuspectData>
{
    #region Constants
    /// <summary>
    /// Setting ids looked up on each suspect; they must equal the id attributes of the settings in
    /// the suspect XML.
    /// </summary>
    private const string GenderId = "gender";
    private const string EyeColorId = "eye_color";
    private const string HairColorId = "hair_color";
    private const string HairTypeId = "hair_type";
    private const string SkinTypeId = "skin_type";
    private const string AccessoryId = "accessory";
    #endregion

    #region Fields
    /// <summary>
    /// All six start at -1, so a fresh filter matches every suspect.
    /// </summary>
    private int genderIndex = -1;
    private int eyeColorIndex = -1;
    private int hairColorIndex = -1;
    private int hairTypeIndex = -1;
    private int skinTypeIndex = -1;
    private int accessoryIndex = -1;
    #endregion

    #region Properties
    [XmlIgnore]
    public int GenderIndex
    {
        get { return this.genderIndex; }
        set { this.genderIndex = value; }
    }

    [XmlIgnore]
    public int EyeColorIndex
    {
        get { return this.eyeColorIndex; }
        set { this.eyeColorIndex = value; }
    }

    [XmlIgnore]
    public int HairColorIndex
    {
        get { return this.hairColorIndex; }
        set { this.hairColorIndex = value; }
    }

    [XmlIgnore]
    public int HairTypeIndex
    {
        get { return this.hairTypeIndex; }
        set { this.hairTypeIndex = value; }
    }

    [XmlIgnore]
    public int SkinTypeIndex
    {
        get { return this.skinTypeIndex; }
        set { this.skinTypeIndex = value; }
    }

    [XmlIgnore]
    public int AccessoryIndex
    {
        get { return this.accessoryIndex; }
        set { this.accessoryIndex = value; }
    }

    /// <summary>
    /// The suspects that match every feature set in the filter.
    /// </summary>
    /// <value>The filtered characters.</value>
    [XmlIgnore]
    public IEnumerable<SuspectData> FilteredCharacters
    {
        get
        {
            // Where is deferred, so the indices are read when the sequence is enumerated; changing
            // a filter afterwards changes what an already fetched sequence yields. Example: gender
            // 1 with the rest at -1 keeps only suspects whose gender setting converts to 1. The
            // accessory setting converts to an int array, and the index only has to be one of its
            // entries.
            return this.Characters.Where(c =>
                Matches(c, GenderId, this.genderIndex) &&
                Matches(c, EyeColorId, this.eyeColorIndex) &&
                Matches(c, HairColorId, this.hairColorIndex) &&
                Matches(c, HairTypeId, this.hairTypeIndex) &&
                Matches(c, SkinTypeId, this.skinTypeIndex) &&
                (this.accessoryIndex == -1 || ((int[])c.GetSetting(AccessoryId)).Contains(this.accessoryIndex)));
        }
    }
    #endregion

    #region Private methods
    private static bool Matches(SuspectData suspect, string settingId, int index)
    {
        // The -1 test runs first, so a setting is looked up and converted only for features being
        // filtered on.
        return index == -1 || (int)suspect.GetSetting(settingId) == index;
    }
    #endregion
}
