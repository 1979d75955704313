/// <summary>
/// Previous flips the source about its left edge via FlipLeft and Next about its right edge via
/// FlipRight, both with the group's serialized eases.
/// </summary>
public class FlipHorizontalTransitionGroup : TransitionBaseGroup
{
    public FlipHorizontalTransitionGroup()
    {

    }

    protected override void DoPrevious( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.FlipLeft( destination, sourceEase, destinationEase );
    }

    protected override void DoNext( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.FlipRight( destination, sourceEase, destinationEase );
    }
}
