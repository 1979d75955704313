/// <summary>
/// Inherits all of InteractiveObject unchanged, as a separate component type.
/// </summary>
public class SceneCharacter : InteractiveObject
{
}
