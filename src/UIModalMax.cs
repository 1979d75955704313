/// <summary>
/// Character dialog subclass that adds only two string id constants.
/// </summary>
public class UIModalMax : UIModalCharacter
{
    public const string maxId = "modal_max";
    public const string mapId = "modal_dialog_map";
}
