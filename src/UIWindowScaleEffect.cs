/*
 * Scales the window target uniformly on all three axes between from and to. Play tweens to to,
 * PlayReverse tweens to from, and the Immediate variants set the scale at once between the start
 * and complete events.
 */
using UnityEngine;
using DG.Tweening;

public class UIWindowScaleEffect : UIWindowEffect
{
    #region VARIABLES

    [SerializeField] private float from = 0.001f;
    [SerializeField] private float to = 1f;
    #endregion

    #region PROPERTIES

    public float From
    {
        set
        {
            from = value;
            // Previews the new from scale only on a window that is neither visible nor animating;
            // window must already be set by Init.
            if(!window.IsVisible && !window.IsAnimating)
            {
                window.Target.Transform.localScale = Vector3.one * from;
            }
        }
    }

    public float To { set { to = value; } }

    #endregion

    #region PUBLIC METODS

    public override void DoReset(bool end)
    {
        // Example: with from 0.001 and to 1, DoReset(false) gives a scale of (0.001, 0.001,
        // 0.001).
        window.Target.Transform.localScale = Vector3.one * (end ? to : from);
    }

    public override Tween Play()
    {
        var tweenParams = BuildTween(false);
        tween = window.Target.Transform.DOScale(Vector3.one * to, ComputedAnimTime).SetAs(tweenParams);
        return tween;
    }

    public override void PlayImmediate()
    {
        CallOnStart(false);
        window.Target.Transform.localScale = Vector3.one * to;
        CallOnComplete(false);
    }

    public override Tween PlayReverse()
    {
        var tweenParams = BuildTween(true);
        tween = window.Target.Transform.DOScale(Vector3.one * from, ComputedAnimTime).SetAs(tweenParams);
        return tween;
    }

    public override void PlayReverseImmediate()
    {
        CallOnStart(true);
        window.Target.Transform.localScale = Vector3.one * from;
        CallOnComplete(true);
    }

    #endregion
}
