/// <summary>
/// Both directions pass a fixed 0.5 start scale and alpha; the group's ease fields don't reach
/// these calls, which move with Linear eases.
/// </summary>
public class SlideHorizontalTransitionGroup : TransitionBaseGroup
{
    public SlideHorizontalTransitionGroup()
    {

    }

    protected override void DoPrevious(UIAnimatedWindow source, UIAnimatedWindow destination)
    {
        source.SlideToLeftFromRight(destination, 0.5f, 0.5f);
    }

    protected override void DoNext(UIAnimatedWindow source, UIAnimatedWindow destination)
    {
        source.SlideToRightFromLeft(destination, 0.5f, 0.5f);
    }
}
