/// <summary>
/// Previous flips about the bottom edge (pivot y 0) via FlipBottom, and Next about the top edge
/// (pivot y 1) via FlipTop, rotating about X.
/// </summary>
public class FlipVerticalTransitionGroup : TransitionBaseGroup
{
    public FlipVerticalTransitionGroup()
    {

    }

    protected override void DoPrevious( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.FlipBottom( destination, sourceEase, destinationEase );
    }

    protected override void DoNext( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.FlipTop( destination, sourceEase, destinationEase );
    }
}
