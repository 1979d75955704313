/*
 * Base for clickable scene objects built on a button. Awake routes each click to the subclass's
 * TriggerClick and then to OnClick, and finds the parent Scene so SceneShowStarted runs once on
 * that scene's first show. IsActive and IsEnabled both write the raycast flag, so whichever was
 * set last decides it. Dispose clears the one-time setup flag and the forced-inactive state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MultiTargetButton))]
public abstract class InteractiveObjectBase : HandCursorEnabler, IDisposable
{
    #region ClickEvent

    public delegate void ClickHandler(InteractiveObjectBase sender);
    public event ClickHandler OnClick;

    #endregion

    private Scene scene;
    [SerializeField] private string id;
    private bool forceInactive;
    private Color defaultDisabledColor;
    private bool alreadyInitialized;
    private bool isActive = true;
    private bool isEnabled = true;

    public Scene Scene
    {
        get { return scene; }
    }

    public string Id
    {
        get { return id; }
    }

    protected bool ForceInactive
    {
        get { return forceInactive; }
        set
        {
            forceInactive = value; 
            // Reapplying the stored value makes a new force flag take effect at once; isActive keeps
            // the value asked for, so clearing the flag restores it.
            IsActive = isActive;
        }
    }

    public bool IsActive
    {
        get { return isActive && !forceInactive; }
        set
        {
            isActive = value;
            button.enabled = IsActive;
            if (button is MultiTargetButton)
                (button as MultiTargetButton).GraphicsRaycastTarget = IsActive;
        }
    }

    public bool IsEnabled
    {
        get { return isEnabled; }
        set
        {
            isEnabled = value;
            button.interactable = isEnabled;
            if (button is MultiTargetButton)
                (button as MultiTargetButton).GraphicsRaycastTarget = isEnabled;
        }
    }

    protected override bool CursorCanBeEnabled
    {
        get { return IsActive && IsEnabled; }
    }

    protected override void Awake()
    {
        base.Awake();
        button.onClick.AddListener(() =>
        {
            // Clicks are ignored while disabled, so neither TriggerClick nor OnClick fires.
            if (!IsEnabled)
                return;
            TriggerClick();
            if (OnClick != null)
                OnClick(this);
        });
        defaultDisabledColor = button.colors.disabledColor;
        scene = GetComponentInParent<Scene>();
        scene.OnShowStarted += sender =>
        {
            // Only the first show after Awake or after Dispose reaches SceneShowStarted.
            if (alreadyInitialized)
                return;
            alreadyInitialized = true;
            SceneShowStarted();
        };
    }

    public virtual void Init()
    {
    }

    protected virtual void SceneShowStarted()
    {
            
    }

    protected void Show()
    {
        gameObject.SetActive(true);
    }

    protected void Hide()
    {
        gameObject.SetActive(false);
    }

    protected void SetDisabledColor(bool exists)
    {
        var colors = button.colors;
        // Passing false sets a white disabled tint, which leaves the graphic untinted when
        // disabled; true restores the tint captured in Awake.
        colors.disabledColor = exists ? defaultDisabledColor : Color.white;
        button.colors = colors;
    }

    public virtual void Dispose()
    {
        alreadyInitialized = false;
        forceInactive = false;
    }

    protected abstract void TriggerClick();
}
