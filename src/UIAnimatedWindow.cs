using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class UIAnimatedWindow : UIWindow
{
    #region Enums

    public enum StartType
    {
        /// <summary>
        /// Window will be shown/hided immediately
        /// </summary>
        Fast,
        /// <summary>
        /// Window will be animated using effects
        /// </summary>
        Animated
    }

    #endregion

    #region Variables

    [SerializeField]
    private StartType startMode = StartType.Fast;
    [SerializeField]
    private float animTime = 1;
    [SerializeField]
    private float delay = 0;
    [SerializeField]
    private Ease showEase = Ease.Linear;
    [SerializeField]
    private Ease hideEase = Ease.Linear;
    [SerializeField]
    private bool realTime = false;

    private List<UIWindowEffect> effects;
    private int finishedEffects;
    private bool isAnimating;
    private bool defaultStateInitialized;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the window start mode.
    /// </summary>
    public StartType StartMode { get { return startMode; } set { startMode = value; } }


    /// <summary>
    /// Gets or sets the delay.
    /// </summary>
    public float Delay { get { return delay; } set { delay = value; } }

    /// <summary>
    /// Gets or sets the animation time (in seconds).
    /// </summary>
    public float AnimTime { get { return animTime; } set { animTime = value; } }

    /// <summary>
    /// Gets or sets the ease when window is shown.
    /// </summary>
    public Ease ShowEase { get { return showEase; } set { showEase = value; } }

    /// <summary>
    /// Gets or sets the ease when window is hidden.
    /// </summary>
    public Ease HideEase { get { return hideEase; } set { hideEase = value; } }


    /// <summary>
    /// Gets or sets whether to animate in real time.
    /// </summary>
    public bool RealTime { get { return realTime; } set { realTime = value; } }
    public virtual bool IsAnimating { get { return isAnimating; } }
    #endregion

    #region Functions

    /// <summary>
    /// Handles the 'Awake' event.
    /// </summary>
    protected override void Awake()
    {
        id = Guid.NewGuid();

        Target = new WindowTarget( target ? target : gameObject );

        effects = GetComponents<UIWindowEffect>().ToList();
        effects.ForEach( e => e.Init() );
    }
    /// <summary>
    /// Handles the 'Start' event.
    /// </summary>
    protected override void Start()
    {
     
        if ( startsVisible )
        {
            switch ( startMode )
            {
                case StartType.Fast:
                    Show(0, 0);
                    break;

                case StartType.Animated:
                    Hide(0, 0);
                    Show();
                    break;
            }
        }
        else
        {
            var childWindowCount = GetComponentsInChildren<UIWindow>().Where( w => w != this ).Count();
            if ( childWindowCount > 0 )
                StartCoroutine( WaitChildWindows() );
            else
                Hide(0, 0);
        }

        CallInitHandler();
    }

    private IEnumerator WaitChildWindows()
    {
        var windows = GetComponentsInChildren<UIWindow>( true );
        if ( !windows.All( w => w.Initialized ) )
            yield return null;

        Hide(0, 0);
    }


    /// <summary>
    /// Shows the window.
    /// </summary>
    public override void Show()
    {
        if ( !isAnimating && isVisible && defaultStateInitialized )
        {
            CallShowStartedHandler();
            CallShowHandler();
            return;
        }

        defaultStateInitialized = true;

        currentWindow = this;

        if ( effects != null )
        {
            if ( effects.Count(e => e.enabled) == 0 )
            {
                isAnimating = false;
                CallShowStartedHandler();
                CallTriggers( WindowTrigger.TriggerType.ShowStarted );

                if ( !Target.GameObject.activeSelf )
                    Target.GameObject.SetActive( true );

                isVisible = true;
                ToggleCanvasGroup(true);

                CallShowHandler();
                return;
            }
        }

        if ( !Target.GameObject.activeSelf )
            Target.GameObject.SetActive( true );

        isVisible = false;
        isAnimating = true;

        CallShowStartedHandler();
        CallTriggers( WindowTrigger.TriggerType.ShowStarted );

        finishedEffects = 0;

        effects.Where( e => e.enabled ).ToList().ForEach( e =>
        {
            e.OnComplete += effect_OnComplete;

            if ( animTime == 0 )
                e.PlayImmediate();
            else
                e.Play();
        } );
    
    }

    /// <summary>
    /// Shows the window immediately.
    /// </summary>
    /// <param name="animTime">Animation time.</param>
    /// <param name="delay">Delay time (in seconds)</param>
    public virtual void Show( float animTime, float delay = 0 )
    {
        var animTmp = this.animTime;
        var delayTmp = this.delay;
        this.animTime = animTime;
        this.delay = delay;
        Show();
        this.animTime = animTmp;
        this.delay = delayTmp;
    }

    /// <summary>
    /// Hides the window.
    /// </summary>
    public override void Hide()
    {
        if ( !isAnimating && !isVisible && defaultStateInitialized )
        {
            CallHideStartedHandler();
            CallHideHandler();
            return;
        }

        defaultStateInitialized = true;

        if ( currentWindow == this ) currentWindow = null;

        ToggleCanvasGroup(false);

        if ( effects != null )
        {
            if ( effects.Count(e => e.enabled) == 0 )
            {
                isAnimating = false;
                CallHideStartedHandler();
                CallTriggers( WindowTrigger.TriggerType.HideStarted );

                base.Hide();
                return;
            }
        }

        if ( !Target.GameObject.activeSelf )
            Target.GameObject.SetActive( true );

        isVisible = false;
        isAnimating = true;

        CallHideStartedHandler();
        CallTriggers( WindowTrigger.TriggerType.HideStarted );

        finishedEffects = 0;

        effects.Where( e => e.enabled ).ToList().ForEach( e =>
        {
            e.OnComplete += effect_OnComplete;

            if ( animTime == 0 )
                e.PlayReverseImmediate();
            else
                e.PlayReverse();
        } );
    }

    /// <summary>
    /// Hides the window immediately.
    /// </summary>
    /// <param name="animTime">Animation time.</param>
    /// <param name="delay">Delay time (in seconds)</param>
    public virtual void Hide( float animTime, float delay = 0)
    {
        var animTmp = this.animTime;
        var delayTmp = this.delay;
        this.animTime = animTime;
        this.delay = delay;
        Hide();
        this.animTime = animTmp;
        this.delay = delayTmp;
    }

    private void effect_OnComplete( UIWindowEffect sender, bool reverse )
    {
        sender.OnComplete -= effect_OnComplete;

        if ( ++finishedEffects != effects.Count( e => e.enabled ) )
            return;

        isAnimating = false;

        if ( !reverse )
        {
            isVisible = true;
            ToggleCanvasGroup(true);
            CallShowHandler();
        }
        else
        {
            if ( disableOnHidden )
                Target.GameObject.SetActive( false );
            CallHideHandler();
        }
    }


    /// <summary>
    /// Gets the full list of window animation effects.
    /// </summary>
    /// <returns></returns>
    public List<UIWindowEffect> GetEffects()
    {
        return effects;
    }

    /// <summary>
    /// Gets the first animation effect of the requested type attached to this window.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetEffect<T>() where T : UIWindowEffect
    {
        return effects.OfType<T>().FirstOrDefault();
    }

    #endregion
}
