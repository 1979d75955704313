/// <summary>
/// Parents a pooled shield under the object's Shield anchor, then shows it.
/// </summary>
public class ShieldEmitter : PrefabEmitter<UIShieldItem>
{
    public void Emit(InteractiveObject interactiveObject)
    {
        UIShieldItem shield = Get(interactiveObject.Shield, true);
        shield.Show(interactiveObject);
    }
}
