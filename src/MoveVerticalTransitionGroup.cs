/// <summary>
/// Previous calls MoveToBottomFromTop (forward true) and Next calls MoveToTopFromBottom (forward
/// false), passing the group's eases to the vertical slide effects.
/// </summary>
public class MoveVerticalTransitionGroup : TransitionBaseGroup
{
    public MoveVerticalTransitionGroup()
    {

    }

    protected override void DoPrevious(UIAnimatedWindow source, UIAnimatedWindow destination)
    {
        source.MoveToBottomFromTop(destination, sourceEase, destinationEase);
    }

    protected override void DoNext(UIAnimatedWindow source, UIAnimatedWindow destination)
    {
        source.MoveToTopFromBottom(destination, sourceEase, destinationEase);
    }
}
