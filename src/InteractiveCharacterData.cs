/// <summary>
/// The data of the XML node "character" among a scene's interactive objects; the same data as an
/// "object", a type of its own only so that the serializer can tell the two element names apart.
/// </summary>
[System.Serializable]
public class InteractiveCharacterData : InteractiveObjectData
{
}
