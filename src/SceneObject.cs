/// <summary>
/// Uses InteractiveObject behaviour unchanged, as its own component type.
/// </summary>
public class SceneObject : InteractiveObject
{
}
