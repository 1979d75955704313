/*
 * Holds the characters read from repeated XML "character" elements and finds them by id; every
 * accessor goes through GetCharacter, which takes the first match, and the "data" root type adds
 * position and per-character setting lookups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class CharactersBaseData<T> where T : CharacterBaseData
{
    #region Fields
    [SerializeField] private List<T> characters;
    #endregion

    #region Properties
    [XmlElement("character")]
    public List<T> Characters
    {
        get { return this.characters; }
        set { this.characters = value; }
    }
    #endregion

    #region Public methods
    public T GetCharacter(string id)
    {
        // Gives null when no character has this id, so the accessors below throw on a null
        // reference for an unknown id.
        return this.characters.FirstOrDefault(c => c.Id.Equals(id));
    }

    public I18nBaseString GetCharacterName(string id)
    {
        return this.GetCharacter(id).Name;
    }

    public I18nBaseString GetCharacterDescription(string id)
    {
        return this.GetCharacter(id).Description;
    }
    #endregion
}

/// <summary>
/// Binds the generic list to CharacterData so the "data" root element can be deserialized.
/// </summary>
[System.Serializable]
[XmlRoot("data")]
public class CharactersData : CharactersBaseData<CharacterData>
{
    #region Public methods
    public I18nBaseString GetCharacterPosition(string id)
    {
        return this.GetCharacter(id).Position;
    }

    public SettingData GetCharacterSetting(string id, string settingId)
    {
        return this.GetCharacter(id).GetSetting(settingId);
    }
    #endregion
}
