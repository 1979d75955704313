/// <summary>
/// Previous and Next both call Flip, a horizontal flip about the centre pivot, so the two
/// directions look the same and only the index moves differently.
/// </summary>
public class FlipTransitionGroup : TransitionBaseGroup
{
    public FlipTransitionGroup()
    {

    }

    protected override void DoPrevious( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.Flip( destination, sourceEase, destinationEase );
    }

    protected override void DoNext( UIAnimatedWindow source, UIAnimatedWindow destination )
    {
        source.Flip( destination, sourceEase, destinationEase );
    }
}
