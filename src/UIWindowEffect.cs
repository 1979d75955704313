/*
 * Base for tweened window effects driven by the UIAnimatedWindow on the same object. Init must run
 * first, because it fetches the window that the timing properties, BuildTween and the subclasses
 * all read. Subclasses start a tween in Play or PlayReverse with the delay, ease, update mode and
 * event callbacks from BuildTween, and store it in tween so that Stop can kill it. Disabling the
 * component kills the tween and clears all subscribers.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(UIAnimatedWindow))]
public abstract class UIWindowEffect : MonoBehaviour
{
    #region EVENTS

    public delegate void EventHandler(UIWindowEffect sender);
    public event EventHandler OnPlay;

    public delegate void StateEventHandler(UIWindowEffect sender, bool reverse);
    public event StateEventHandler OnStart;
    public event StateEventHandler OnComplete;

    #endregion

    #region VARIABLES

    [Range(0f, 1f), SerializeField] private float delay;
    [Range(0f, 1f), SerializeField] private float length = 1f;

    protected UIAnimatedWindow window;
    protected Tween tween;

    #endregion

    #region PROPERTIES

    /// <summary>
    /// Window delay plus the delay fraction of the window's animation time; with AnimTime 1 and
    /// delay 0.25 this is window.Delay + 0.25.
    /// </summary>
    protected float ComputedDelay { get { return window.Delay + (window.AnimTime - AnimTimeAfterDelay); } }

    private float AnimTimeAfterDelay { get { return window.AnimTime * (1f - delay); } }

    /// <summary>
    /// The time left after the delay, scaled by length: AnimTime 1, delay 0.25 and length 0.5 give
    /// 0.75 × 0.5 = 0.375.
    /// </summary>
    protected float ComputedAnimTime { get { return AnimTimeAfterDelay * length; } }

    public float Delay { get { return delay; } set { delay = Mathf.Clamp01(value); } }
    public float Length { get { return length; } set { length = Mathf.Clamp01(value); } }

    #endregion

    #region PUBLIC METHODS

    protected virtual void Awake()
    {
    }

    protected virtual void OnDisable()
    {
        Stop();

        DisposeEvents();
    }

    public virtual void Init()
    {
        window = GetComponent<UIAnimatedWindow>();
    }

    public virtual void Stop()
    {
        if(tween != null) tween.Kill();
    }

    public abstract void DoReset(bool end);
    public abstract Tween Play();
    public abstract void PlayImmediate();
    public abstract Tween PlayReverse();
    public abstract void PlayReverseImmediate();

    #endregion

    #region PROTECTED METHODS

    protected TweenParams BuildTween(bool reverse)
    {
        // Kills this effect's previous tween before the new one is configured.
        Stop();

        var tweenParams = new TweenParams();
        tweenParams.SetDelay(ComputedDelay);
        tweenParams.SetEase(!reverse ? window.ShowEase : window.HideEase);
        tweenParams.SetUpdate(window.RealTime);
        tweenParams.OnStart(() => CallOnStart(reverse));
        tweenParams.OnPlay(CallOnPlay);
        tweenParams.OnComplete(() => CallOnComplete(reverse));
        // Kept alive after completion so the stored tween reference stays valid for Stop.
        tweenParams.SetAutoKill(false);
        return tweenParams;
    }

    protected virtual void CallOnStart(bool reverse)
    {
        if(OnStart != null) OnStart(this, reverse);
    }

    protected void CallOnPlay()
    {
        if(OnPlay != null) OnPlay(this);
    }

    protected virtual void CallOnComplete(bool reverse)
    {
        if(OnComplete != null) OnComplete(this, reverse);
    }

    public void DisposeEvents()
    {
        OnStart = null;
        OnPlay = null;
        OnComplete = null;
    }

    #endregion

    #region ENUM

    public enum Pivot { Left, Center, Right, Top, Bottom }

    #endregion
}
