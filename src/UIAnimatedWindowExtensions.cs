/*
 * Extension methods that replace one UIAnimatedWindow with another by hiding the source and
 * showing the destination with paired effects. Each public method picks an orientation plus a
 * direction or pivot and calls MoveAnimate, SlideAnimate or FlipAnimate. These disable and reset
 * every effect on both windows, then re-enable and configure just the effects the transition
 * needs, and finish in DoAnimate. Hide and Show play only enabled effects, so the disable step
 * decides what animates.
 */
using DG.Tweening;
using UnityEngine;

public static class UIAnimatedWindowExtensions
{

    /// <summary>
    /// MoveToLeftFromRight and MoveToTopFromBottom pass forward false and the other two pass true;
    /// the Move groups pair opposite values on Previous and Next.
    /// </summary>
    public static void MoveToLeftFromRight( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        MoveAnimate( source, destination, UIWindowSlideEffect.OrientationType.Horizontal, false, sourceEase, destinationEase );
    }

    public static void MoveToRightFromLeft( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        MoveAnimate( source, destination, UIWindowSlideEffect.OrientationType.Horizontal, true, sourceEase, destinationEase );
    }

    public static void MoveToTopFromBottom( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        MoveAnimate( source, destination, UIWindowSlideEffect.OrientationType.Vertical, false, sourceEase, destinationEase );
    }

    public static void MoveToBottomFromTop( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        MoveAnimate( source, destination, UIWindowSlideEffect.OrientationType.Vertical, true, sourceEase, destinationEase );
    }


    /// <summary>
    /// Used by the four Move methods, and with disableEffects false by SlideAnimate, whose scale
    /// and fade setup must survive this call.
    /// </summary>
    private static void MoveAnimate( UIAnimatedWindow source, UIAnimatedWindow destination, UIWindowSlideEffect.OrientationType orientation, bool forward, Ease sourceEase, Ease destinationEase, bool disableEffects = true )
    {
        // Each effect on both windows is disabled and reset with DoReset(true), so only effects
        // re-enabled below will play.
        if ( disableEffects )
        {
            source.GetEffects().ForEach(( e ) =>
            {
                 e.enabled = false;
                 e.DoReset( true );
            } );
            destination.GetEffects().ForEach(( e ) =>
            {
                 e.enabled = false;
                 e.DoReset( true );
            } );
        }


        // Both windows use the source's duration; an AnimTime of 0 makes Hide and Show play
        // effects immediately.
        destination.AnimTime = source.AnimTime;

        var sourceMove = source.GetEffect<UIWindowSlideEffect>();
        var destinationMove = destination.GetEffect<UIWindowSlideEffect>();

        // If either slide effect is missing nothing plays, and with disableEffects true both
        // windows are left with all effects disabled.
        if ( !sourceMove || !destinationMove )
        {
            Debug.LogError( "Both source and destination must have a '" + typeof( UIWindowSlideEffect ) + "' attached" );
            return;
        }

        sourceMove.enabled = destinationMove.enabled = true;
        sourceMove.Orientation = orientation;
        sourceMove.Units = UIWindowSlideEffect.UnitType.Viewport;
        // Forward true gives the source StartOffset -1 and the destination 1, forward false gives
        // 1 and -1, both in Viewport units.
        sourceMove.StartOffset = forward ? -1 : 1;
        destinationMove.Orientation = orientation;
        destinationMove.Units = UIWindowSlideEffect.UnitType.Viewport;
        // Only the destination is put back at its local origin; the source keeps its position.
        destination.Target.Transform.localPosition = Vector3.zero;
        destinationMove.StartOffset = forward ? 1 : -1;

        DoAnimate( source, destination, sourceEase, destinationEase );
    }

    /// <summary>
    /// Slide methods take a start scale and alpha instead of eases; the movement always runs with
    /// Linear eases.
    /// </summary>
    public static void SlideToLeftFromRight( this UIAnimatedWindow source, UIAnimatedWindow destination, float sourceScale = 0.5f, float sourceAlpha = 0.5f )
    {
        SlideAnimate(source, destination, UIWindowSlideEffect.OrientationType.Horizontal, false, sourceScale, sourceAlpha);
    }

    public static void SlideToRightFromLeft( this UIAnimatedWindow source, UIAnimatedWindow destination, float sourceScale = 0.5f, float sourceAlpha = 0.5f )
    {
        SlideAnimate(source, destination, UIWindowSlideEffect.OrientationType.Horizontal, true, sourceScale, sourceAlpha);
    }

    public static void SlideToTopFromBottom( this UIAnimatedWindow source, UIAnimatedWindow destination, float sourceScale = 0.5f, float sourceAlpha = 0.5f)
    {
        SlideAnimate(source, destination, UIWindowSlideEffect.OrientationType.Vertical, false, sourceScale, sourceAlpha);
    }

    public static void SlideToBottomFromTop( this UIAnimatedWindow source, UIAnimatedWindow destination, float sourceScale = 0.5f, float sourceAlpha = 0.5f)
    {
        SlideAnimate(source, destination, UIWindowSlideEffect.OrientationType.Vertical, true, sourceScale, sourceAlpha);
    }

    /// <summary>
    /// Always disables and resets every effect first, then enables move, scale and fade and sets
    /// their timings before delegating to MoveAnimate.
    /// </summary>
    private static void SlideAnimate(UIAnimatedWindow source, UIAnimatedWindow destination, UIWindowSlideEffect.OrientationType orientation, bool forward, float sourceScale, float sourceAlpha)
    {
            source.GetEffects().ForEach(( e ) =>
            {
                 e.enabled = false;
                 e.DoReset( true );
            } );
            destination.GetEffects().ForEach(( e ) =>
            {
                 e.enabled = false;
                 e.DoReset( true );
            } );

        destination.AnimTime = source.AnimTime;

        #region Move
        var sourceMove = source.GetEffect<UIWindowSlideEffect>();
        var destinationMove = destination.GetEffect<UIWindowSlideEffect>();

        sourceMove.enabled = destinationMove.enabled = true;
        // Move timings match on both windows: Delay 0.25 and Length 0.6666667; the 0.25 equals the
        // Length given to the source's scale and fade effects below.
        sourceMove.Delay = 0.25f;
        sourceMove.Length = 0.6666667f;
        destinationMove.Delay = 0.25f;
        destinationMove.Length = 0.6666667f;
        #endregion

        #region Scale
        var sourceScaleEffect = source.GetEffect<UIWindowScaleEffect>();
        var destinationScaleEffect = destination.GetEffect<UIWindowScaleEffect>();

        // Returning here leaves both windows with only their slide effects enabled and starts no
        // transition; the fade check below behaves the same.
        if ( !sourceScaleEffect || !destinationScaleEffect )
        {
            Debug.LogError( "Both source and destination must have a '" + typeof( UIWindowScaleEffect ) + "' attached" );
            return;
        }

        sourceScaleEffect.enabled = destinationScaleEffect.enabled = true;

        // Source scale gets Delay 0 and Length 0.25, destination Delay 0.75 and Length 1; both go
        // from sourceScale to 1, and the source plays it reversed through Hide.
        sourceScaleEffect.Delay = 0.0f;
        sourceScaleEffect.Length = 0.25f;
        sourceScaleEffect.From = sourceScale;
        sourceScaleEffect.To = 1.0f;
        destinationScaleEffect.Delay = 0.75f;
        destinationScaleEffect.Length = 1;
        destinationScaleEffect.From = sourceScale;
        destinationScaleEffect.To = 1.0f;
        #endregion

        #region Fade
        var sourceFade = source.GetEffect<UIWindowFadeEffect>();
        var destinationFade = destination.GetEffect<UIWindowFadeEffect>();

        if ( !sourceFade || !destinationFade )
        {
            Debug.LogError( "Both source and destination must have a '" + typeof( UIWindowFadeEffect ) + "' attached" );
            return;
        }

        sourceFade.enabled = destinationFade.enabled = true;

        // Fade copies the scale split: source Delay 0 and Length 0.25, destination Delay 0.75 and
        // Length 1, both from sourceAlpha to 1.
        sourceFade.Delay = 0.0f;
        sourceFade.Length = 0.25f;
        sourceFade.From = sourceAlpha;
        sourceFade.To = 1.0f;
        destinationFade.Delay = 0.75f;
        destinationFade.Length = 1;
        destinationFade.From = sourceAlpha;
        destinationFade.To = 1.0f;

        #endregion

        // disableEffects false keeps the scale and fade setup; MoveAnimate then checks the slide
        // effects, sets orientation, units and offsets, and starts both windows with Linear eases.
        MoveAnimate(source, destination, orientation, forward, Ease.Linear, Ease.Linear, false);
    }

    /// <summary>
    /// Flip uses the centre pivot on the horizontal axis; FlipLeft and FlipRight use the left and
    /// right edges, and FlipTop and FlipBottom use the top and bottom edges with vertical
    /// orientation.
    /// </summary>
    public static void Flip( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        FlipAnimate( source, destination, UIWindowSlideEffect.OrientationType.Horizontal, UIWindowEffect.Pivot.Center, sourceEase, destinationEase );
    }

    public static void FlipLeft( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        FlipAnimate( source, destination, UIWindowSlideEffect.OrientationType.Horizontal, UIWindowEffect.Pivot.Left, sourceEase, destinationEase );
    }

    public static void FlipRight( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        FlipAnimate( source, destination, UIWindowSlideEffect.OrientationType.Horizontal, UIWindowEffect.Pivot.Right, sourceEase, destinationEase );
    }

    public static void FlipTop( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        FlipAnimate( source, destination, UIWindowSlideEffect.OrientationType.Vertical, UIWindowEffect.Pivot.Top, sourceEase, destinationEase );
    }

    public static void FlipBottom( this UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase = Ease.OutQuad, Ease destinationEase = Ease.InQuad )
    {
        FlipAnimate( source, destination, UIWindowSlideEffect.OrientationType.Vertical, UIWindowEffect.Pivot.Bottom, sourceEase, destinationEase );
    }


    /// <summary>
    /// Only the rotate effects are re-enabled, so a flip plays no move, scale or fade.
    /// </summary>
    private static void FlipAnimate( UIAnimatedWindow source, UIAnimatedWindow destination, UIWindowSlideEffect.OrientationType orientation, UIWindowEffect.Pivot pivot, Ease sourceEase, Ease destinationEase )
    {
        source.GetEffects().ForEach(( e ) =>
        {
            e.enabled = false;
            e.DoReset( true );
        } );
        destination.GetEffects().ForEach(( e ) =>
        {
            e.enabled = false;
            e.DoReset( true );
        } );

        var sourceRotate = source.GetEffect<UIWindowRotateEffect>();
        var destinationRotate = destination.GetEffect<UIWindowRotateEffect>();

        if ( !sourceRotate || !destinationRotate )
        {
            Debug.LogError( "Both source and destination must have a '" + typeof( UIWindowRotateEffect ) + "' attached" );
            return;
        }

        sourceRotate.enabled = destinationRotate.enabled = true;

        // Horizontal flips rotate about Y, vertical flips about X.
        sourceRotate.Axis = orientation == UIWindowSlideEffect.OrientationType.Horizontal
                          ? UIWindowRotateEffect.AxisType.Y
                          : UIWindowRotateEffect.AxisType.X;
        // Source rotates with Delay 0 and Length 0.5, destination with Delay 0.5 and Length 1,
        // both between 90 and 0; the source runs its range reversed because it is hidden.
        sourceRotate.Delay = 0;
        sourceRotate.Length = 0.5f;
        sourceRotate.From = 90;
        sourceRotate.To = 0;
        // Only the pivot component along the flip's orientation changes; the other component keeps
        // its value, and the new pivot stays on the RectTransform after the transition.
        if ( orientation == UIWindowSlideEffect.OrientationType.Horizontal )
            source.Target.RectTransform.pivot = new Vector2( GetPivot( pivot, orientation ), source.Target.RectTransform.pivot.y );
        else
            source.Target.RectTransform.pivot = new Vector2( source.Target.RectTransform.pivot.x, GetPivot( pivot, orientation ) );

        destinationRotate.Axis = orientation == UIWindowSlideEffect.OrientationType.Horizontal
                               ? UIWindowRotateEffect.AxisType.Y
                               : UIWindowRotateEffect.AxisType.X;
        destinationRotate.Delay = 0.5f;
        destinationRotate.Length = 1;
        destinationRotate.From = 90;
        destinationRotate.To = 0;
        if ( orientation == UIWindowSlideEffect.OrientationType.Horizontal )
            destination.Target.RectTransform.pivot = new Vector2( GetPivot( pivot, orientation ), destination.Target.RectTransform.pivot.y );
        else
            destination.Target.RectTransform.pivot = new Vector2( destination.Target.RectTransform.pivot.x, GetPivot( pivot, orientation ) );

        DoAnimate( source, destination, sourceEase, destinationEase );
    }

    
    /// <summary>
    /// Maps a Pivot to a normalized RectTransform coordinate on the orientation's axis: horizontal
    /// Left 0 and Right 1, vertical Bottom 0 and Top 1. Any other value, including Center or a
    /// pivot from the other axis, gives 0.5. For example, FlipTop gives 1, putting the y pivot on
    /// the top edge.
    /// </summary>
    private static float GetPivot( UIWindowEffect.Pivot pivot, UIWindowSlideEffect.OrientationType orientation )
    {
        if ( orientation == UIWindowSlideEffect.OrientationType.Horizontal )
        {
            switch ( pivot )
            {
                case UIWindowEffect.Pivot.Left:
                    return 0;
                case UIWindowEffect.Pivot.Right:
                    return 1;
                default:
                    return 0.5f;
            }
        }

        switch ( pivot )
        {
            case UIWindowEffect.Pivot.Top:
                return 1;
            case UIWindowEffect.Pivot.Bottom:
                return 0;
            default:
                return 0.5f;
        }
    }

    /// <summary>
    /// Each ease is assigned just before the call that starts that window's effects, and it stays
    /// on the window afterwards. If the source is already hidden and idle, Hide only raises its
    /// handlers and plays no reversed effect.
    /// </summary>
    private static void DoAnimate( UIAnimatedWindow source, UIAnimatedWindow destination, Ease sourceEase, Ease destinationEase )
    {
        source.HideEase = sourceEase;
        source.Hide();
        destination.ShowEase = destinationEase;
        destination.Show();
    }
}
