/*
 * Shared flow of a playable phase screen. Showing brings up the intro and turns the actions off.
 * Run resets a completed phase, and subclasses then reach PostRun, which starts the tutorial if it
 * isn't done for this phase, or else calls Ready to show the tip selector and header progress.
 * While ready, every user data change for a started case refreshes the header score.
 * ShowEndTipAndComplete unlocks finish-phase hints, marks the phase completed and runs a follow-up
 * action.
 */
using System;
using System.Linq;
using UnityEngine;

public abstract class UIPhase : UIBaseScreen
{
    [SerializeField]
    private UIPhaseIntro intro;
    [SerializeField]
    private TextEmitter textEmitter;

    /// <summary>
    /// True only between Ready and the next SetActionsVisible(false). The data-change handler
    /// checks it, so the header isn't touched during the intro or tutorial.
    /// </summary>
    private bool isReady;
    /// <summary>
    /// The score last shown in the header, kept to decide whether a new score is a rise.
    /// </summary>
    private float progress;

    public UIPhaseIntro Intro
    {
        get { return intro; }
    }

    protected TextEmitter TextEmitter
    {
        get { return textEmitter; }
    }

    public bool IsCompleted
    {
        get { return DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(Controller<AppLogic>.GetInstance().CurrentCase.Id, Controller<AppLogic>.GetInstance().CurrentPhase.Id); }
    }

    protected override void Start()
    {
        base.Start();

        DataLoader<UserDataManager, UserData>.GetInstance().OnDataChanged += (sender) =>
        {
            if (isReady && sender.HasStarted(Controller<AppLogic>.GetInstance().CurrentCase.Id))
            {
                UpdateProgress();
            }
        };
    }

    public virtual void Run()
    {
        // Replaying a completed phase clears its progress first, so play starts over.
        if (IsCompleted)
        {
            ResetProgress();
        }
    }

    public virtual void PostRun()
    {
        if (!Controller<Tutorial>.GetInstance().IsCompleted(Controller<AppLogic>.GetInstance().CurrentPhase.Id))
        {
            Controller<Tutorial>.GetInstance().Run();
        }
        else
        {
            Ready();
        }
    }

    public virtual void Ready()
    {
        SetActionsVisible(true);
    }

    public abstract bool Validate();

    protected virtual void SetActionsVisible(bool visible)
    {
        isReady = visible;

        Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().ToggleProgress(visible);

        if (visible)
        {
            // Seeding progress with the current score makes the following UpdateProgress show it
            // without animating.
            progress = DataLoader<UserDataManager, UserData>.GetInstance().GetCurrentPhaseScore();
            UpdateProgress();
            Controller<InterfaceManager>.GetInstance().GetScreen<UITipSelector>().Show();
        }
        else
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UITipSelector>().Hide();
        }
    }

    private void UpdateProgress()
    {
        var score = DataLoader<UserDataManager, UserData>.GetInstance().GetCurrentPhaseScore();
        var header = Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>();

        header.ProgressText = score.ToString();

        // Animates only on a rise, for example from 40 to 50. An equal or lower score, such as
        // after a reset, just updates the text.
        if (score > progress)
        {
            header.AnimateProgress();
            header.AnimateScore();
        }

        progress = score;
    }

    protected virtual void ResetProgress()
    {
        DataLoader<UserDataManager, UserData>.GetInstance().RemoveHints(Controller<AppLogic>.GetInstance().CurrentCase.Id, Controller<AppLogic>.GetInstance().CurrentPhase.Id);
    }

    protected void ShowEndTipAndComplete(Action callback)
    {
        var userData = DataLoader<UserDataManager, UserData>.GetInstance();
        var phase = Controller<AppLogic>.GetInstance().CurrentPhase;
        // Only hints whose conditions include FinishPhase are unlocked here.
        var hints = phase.Hints.Where(h => h.Conditions.Contains(HintData.ConditionType.FinishPhase)).ToList();

        var caseId = Controller<AppLogic>.GetInstance().CurrentCase.Id;

        hints.ForEach(h => userData.UnlockHint(h.Id));

        // With no end tips, the phase is completed and the action runs at once.
        if (hints.Count == 0)
        {
            userData.MarkAsCompleted(caseId, phase.Id);
            callback();
            return;
        }

        // The phase is completed once the tip is closed; the action runs then, unless the phase was left meanwhile
        var tip = Controller<InterfaceManager>.GetInstance().GetScreen<UITip>();
        // Declared as null first so the lambda can refer to itself and unsubscribe on the first
        // hide.
        UIWindow.HideHandler onHide = null;
        onHide = (sender) =>
        {
            tip.Window.OnHide -= onHide;
            userData.MarkAsCompleted(caseId, phase.Id);

            if (Window.IsVisible)
            {
                callback();
            }
        };
        tip.Window.OnHide += onHide;
        tip.Show();
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        // Every show and hide turns the actions off, so Ready has to be reached again through Run
        // and PostRun.
        intro.Show();
        SetActionsVisible(false);
    }

    protected override void HideStarted(UIWindow sender)
    {
        base.HideStarted(sender);

        intro.Hide();
        SetActionsVisible(false);
    }

    public virtual void Dispose()
    {
        // Subclasses extend this to release their own pooled content.
        textEmitter.Dispose();
    }
}
