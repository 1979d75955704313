/// <summary>
/// Declares a screen type with no members beyond those of UIBaseScreen.
/// </summary>
public class UISplash : UIBaseScreen
{
}
