/// <summary>
/// Previous calls MoveToLeftFromRight (forward false) and Next calls MoveToRightFromLeft (forward
/// true), so the two directions give the windows opposite slide offsets.
/// </summary>
public class MoveHorizontalTransitionGroup : TransitionBaseGroup
{
    public MoveHorizontalTransitionGroup()
    {

    }

    protected override void DoPrevious( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.MoveToLeftFromRight( destination, sourceEase, destinationEase );
    }

    protected override void DoNext( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.MoveToRightFromLeft( destination, sourceEase, destinationEase );
    }
}
