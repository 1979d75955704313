/*
 * Slides the window target's anchored position along one axis between a rest position and a start
 * position. Init, or setting StartOffset, records the current anchored x or y as defaultPosition
 * and derives initialPosition from startOffset and units. Play tweens to defaultPosition plus
 * pixelOffset and PlayReverse tweens back to initialPosition. The Immediate variants set these
 * positions directly between the start and complete events.
 */
using DG.Tweening;
using UnityEngine;

public class UIWindowSlideEffect : UIWindowEffect {
    #region VARIABLES

    [SerializeField] private OrientationType orientation;
    [SerializeField] private UnitType units;

    [SerializeField] private float startOffset = 0;
    /// <summary>
    /// Added to the rest position only by Play and PlayImmediate; DoReset(true) goes to
    /// defaultPosition without it.
    /// </summary>
    [SerializeField] private float pixelOffset = 0;

    protected float defaultPosition;
    protected float initialPosition;
    #endregion

    #region PROPERTIES

    public OrientationType Orientation
    {
        get { return orientation; }
        set { orientation = value; }
    }

    public UnitType Units
    {
        get { return units; }
        set { units = value; }
    }

    public float StartOffset
    {
        get { return startOffset; }
        set
        {
            startOffset = value;
            // Re-reads the current anchored position, so whatever position the target holds at
            // this moment becomes the new defaultPosition.
            SetInitPos();

            if(!window.IsVisible && !window.IsAnimating)
            {
                if(orientation == OrientationType.Horizontal)
                {
                    window.Target.RectTransform.SetAnchoredPositionX(initialPosition);
                }
                else
                {
                    window.Target.RectTransform.SetAnchoredPositionY(initialPosition);
                }
            }
        }
    }

    #endregion

    #region PUBLIC METHODS

    public override void Init()
    {
        base.Init();

        // With a zero offset, Pixel units would make the start and rest positions equal. The error
        // is logged and SetInitPos is skipped, leaving both positions as they were.
        if(startOffset == 0)
        {
            Debug.LogError("Error: '" + name + "' startOffset can't be 0");
            return;
        }

        SetInitPos();
    }

    private void SetInitPos()
    {
        // Captured from wherever the target is at call time; Play later returns to this value plus
        // pixelOffset.
        defaultPosition = orientation == OrientationType.Horizontal ?
            window.Target.RectTransform.anchoredPosition.x :
            window.Target.RectTransform.anchoredPosition.y;

        switch(units)
        {
            // Viewport units give an absolute position rather than one added to the rest position:
            // horizontal with Screen.width 1920 and startOffset 1 gives 1920.
            case UnitType.Viewport:
            initialPosition = orientation == OrientationType.Horizontal ?
                (Screen.width * startOffset) :
                (Screen.height * startOffset);
            break;

            // Pixel units offset from the current position: anchored x 100 with startOffset -300
            // gives -200.
            case UnitType.Pixel:
            initialPosition = orientation == OrientationType.Horizontal ?
                (window.Target.RectTransform.anchoredPosition.x + startOffset) :
                (window.Target.RectTransform.anchoredPosition.y + startOffset);
            break;
        }
    }

    public override void DoReset(bool end)
    {
        if(orientation == OrientationType.Horizontal)
        {
            // With end true this restores the rest position without pixelOffset; otherwise it sets
            // the start position.
            window.Target.RectTransform.SetAnchoredPositionX(end ? defaultPosition : initialPosition);
        }
        else
        {
            window.Target.RectTransform.SetAnchoredPositionY(end ? defaultPosition : initialPosition);
        }
    }

    public override Tween Play()
    {
        var tweenParams = BuildTween(false);

        if(orientation == OrientationType.Horizontal)
        {
            tween = window.Target.RectTransform.DOAnchorPosX(defaultPosition + pixelOffset, ComputedAnimTime).SetAs(tweenParams);
        }
        else
        {
            tween = window.Target.RectTransform.DOAnchorPosY(defaultPosition + pixelOffset, ComputedAnimTime).SetAs(tweenParams);
        }
        return tween;
    }

    public override void PlayImmediate()
    {
        CallOnStart(false);

        if(orientation == OrientationType.Horizontal)
        {
            window.Target.RectTransform.SetAnchoredPositionX(defaultPosition + pixelOffset);
        }
        else
        {
            window.Target.RectTransform.SetAnchoredPositionY(defaultPosition + pixelOffset);
        }
        CallOnComplete(false);
    }

    public override Tween PlayReverse()
    {
        var tweenParams = BuildTween(true);

        if(orientation == OrientationType.Horizontal)
        {
            tween = window.Target.RectTransform.DOAnchorPosX(initialPosition, ComputedAnimTime).SetAs(tweenParams);
        }
        else
        {
            tween = window.Target.RectTransform.DOAnchorPosY(initialPosition, ComputedAnimTime).SetAs(tweenParams);
        }
        return tween;
    }

    public override void PlayReverseImmediate()
    {
        CallOnStart(true);
        if(orientation == OrientationType.Horizontal)
        {
            window.Target.RectTransform.SetAnchoredPositionX(initialPosition);
        }
        else
        {
            window.Target.RectTransform.SetAnchoredPositionY(initialPosition);
        }
        CallOnComplete(true);
    }
    #endregion

    #region ENUM

    public enum OrientationType { Horizontal, Vertical }
    public enum UnitType { Viewport, Pixel }

    #endregion
}
