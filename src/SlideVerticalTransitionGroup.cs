/// <summary>
/// Vertical counterpart of the horizontal slide group: Previous slides bottom-from-top and Next
/// top-from-bottom, each with a fixed 0.5 start scale and alpha.
/// </summary>
public class SlideVerticalTransitionGroup : TransitionBaseGroup
{
    public SlideVerticalTransitionGroup()
    {

    }

    protected override void DoPrevious(UIAnimatedWindow source, UIAnimatedWindow destination)
    {
        source.SlideToBottomFromTop(destination, 0.5f, 0.5f);
    }

    protected override void DoNext(UIAnimatedWindow source, UIAnimatedWindow destination)
    {
        source.SlideToTopFromBottom(destination, 0.5f, 0.5f);
    }
}
