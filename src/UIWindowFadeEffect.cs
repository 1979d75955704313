/*
 * Fades the window target's CanvasGroup alpha between from and to. Play and PlayReverse tween
 * toward to and from respectively. The Immediate variants set the alpha at once between the start
 * and complete events and record it in currentAlpha, which the tweened paths leave unchanged.
 */
using DG.Tweening;
using UnityEngine;


public class UIWindowFadeEffect : UIWindowEffect
{
    #region VARIABLES

    [Range(0f, 1f), SerializeField] private float from = 0f;
    [Range(0f, 1f), SerializeField] private float to = 1f;

    [HideInInspector]
    public float currentAlpha;

    #endregion

    #region PROPERTIES

    public float From
    {
        set
        {
            from = value;
            // Applied only while the window is neither visible nor animating, so a shown or moving
            // window is not snapped; window must already be set by Init.
            if(!window.IsVisible && !window.IsAnimating)
            {
                window.Target.CanvasGroup.alpha = from;
            }
        }
    }

    public float To { get { return to; } set { to = value; } }

    #endregion

    #region PUBLIC METHODS

    public override void DoReset(bool end)
    {
        window.Target.CanvasGroup.alpha = end ? to : from;
    }


    public override Tween Play()
    {
        var tweenParams = BuildTween(false);
        tween = window.Target.CanvasGroup.DOFade(to, ComputedAnimTime).SetAs(tweenParams);
        return tween;
    }

    public override void PlayImmediate()
    {
        CallOnStart(false);
        currentAlpha = to;
        window.Target.CanvasGroup.alpha = currentAlpha;
        CallOnComplete(false);
    }

    public override Tween PlayReverse()
    {
        var tweenParams = BuildTween(true);
        tween = window.Target.CanvasGroup.DOFade(from, ComputedAnimTime).SetAs(tweenParams);
        return tween;
    }

    public override void PlayReverseImmediate()
    {
        CallOnStart(true);
        currentAlpha = from;
        window.Target.CanvasGroup.alpha = currentAlpha;
        CallOnComplete(true);
    }
    #endregion
}
