/*
 * Rotates the window target around one local axis between from and to degrees, keeping the other
 * two Euler angles at their current values. Play tweens to the to angle and PlayReverse to the
 * from angle. The Immediate variants assign the rotation directly between the start and complete
 * events.
 */
using DG.Tweening;
using UnityEngine;

public class UIWindowRotateEffect : UIWindowEffect
{
    #region VARIABLES

    [SerializeField] private AxisType axis = AxisType.Y;

    [SerializeField] private float from = 90f;
    [SerializeField] private float to = 0f;
    #endregion

    #region PROPERTIES

    public AxisType Axis { set { this.axis = value; } }

    public float From
    {
        set
        {
            from = value;
            if(!window.IsVisible && !window.IsAnimating)
            {
                window.Target.Transform.localRotation = Quaternion.Euler(GetRotation(true));
            }
        }
    }
    public float To { set { this.to = value; } }

    #endregion

    public override void DoReset(bool end)
    {
        // With end true this selects the to angle, so GetRotation receives the inverted flag.
        window.Target.Transform.localRotation = Quaternion.Euler(GetRotation(!end));
    }

    public override Tween Play()
    {
        var tweenParams = BuildTween(false);
        tween = window.Target.Transform.DOLocalRotate(GetRotation(false), ComputedAnimTime).SetAs(tweenParams);
        return tween;
    }

    public override void PlayImmediate()
    {
        CallOnStart(false);
        window.Target.Transform.localRotation = Quaternion.Euler(GetRotation(false));
        CallOnComplete(false);
    }

    public override Tween PlayReverse()
    {
        var tweenParams = BuildTween(true);
        tween = window.Target.Transform.DOLocalRotate(GetRotation(true), ComputedAnimTime).SetAs(tweenParams);
        return tween;
    }

    public override void PlayReverseImmediate()
    {
        CallOnStart(true);
        window.Target.Transform.localRotation = Quaternion.Euler(GetRotation(true));
        CallOnComplete(true);
    }

    /// <summary>
    /// Returns the desired rotation based on the rotation to
    /// change, if it's reverse and the current rotation
    /// </summary>
    private Vector3 GetRotation(bool reverse)
    {
        // Euler angles read back from the quaternion lie in the range 0 to 360, so the untouched
        // axes come back in that form.
        var euler = window.Target.Transform.localRotation.eulerAngles;

        // Example: with axis Y, from 90, to 0 and current angles (10, 45, 0), reverse gives (10,
        // 90, 0) and forward gives (10, 0, 0).
        switch(axis)
        {
            case AxisType.X:
            euler.x = reverse ? from : to;
            break;

            case AxisType.Y:
            euler.y = reverse ? from : to;
            break;

            case AxisType.Z:
            euler.z = reverse ? from : to;
            break;
        }
        return euler;
    }

    #region ENUM
    public enum AxisType
    {
        X,
        Y,
        Z
    }
    #endregion
}
