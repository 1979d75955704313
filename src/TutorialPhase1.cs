/*
 * Runs the office-scene tutorial as a chain of steps. Each step ends by subscribing to a scene,
 * object or dialog event, and that event's handler detaches itself and starts the next step. Run
 * locks the office scene and starts the chain. The player scrolls to the right edge, the scene
 * re-centres, the player clicks the "nerea" computer, the vulnerability and chat windows are
 * explained, and the player clicks door "2". Closing the last dialog calls Tutorial.Complete.
 * Complete detaches every handler and restores scene and chat state, whichever step was reached.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPhase1 : TutorialPhase
{
    #region Fields

    [SerializeField]
    private GameObject desk;

    [SerializeField]
    private GameObject door;

    [SerializeField]
    private Text doorLabel;

    [SerializeField]
    private Transform highlightItemsContainer;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Every message in this phase goes through the UIModalMax screen registered as "modal_max".
    /// </summary>
    protected override UIModalCharacter ModalDialog
    {
        get { return InterfaceManager.GetInstance().GetScreen<UIModalMax>("modal_max"); }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Turns off dragging and interactive objects in the office scene so only the tutorial's
    /// prompts drive progress; Complete turns both back on.
    /// </summary>
    public override void Run()
    {
        base.Run();
        var scene = InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office");
        scene.InteractiveObjectsActive = false;
        scene.IsDraggable = false;
        Step1();
    }

    /// <summary>
    /// Removing a delegate that was never added is a no-op in C#, so this cleanup works whether the
    /// player finished every step or stopped partway. The scene phase is told it is ready only
    /// after base.Complete has run.
    /// </summary>
    public override void Complete()
    {
        var scene = InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office");
        scene.InteractiveObjectsActive = true;
        scene.IsDraggable = true;
        scene.OnLimitReached -= OnSceneLimitReached;
        scene.OnCentered -= OnSceneCentered;
        desk.SetActive(false);
        door.SetActive(false);
        scene.GetInteractiveObject("computer", "nerea").OnClick -= OnComputerClick;
        scene.GetInteractiveObject<Door>("2").OnClick -= OnDoorClick;
        InterfaceManager.GetInstance().GetScreen<UIVulnerability>().OnTimerStarted -= OnVulnerabilityTimerStarted;
        InterfaceManager.GetInstance().GetScreen<UIChat>().CanClose = true;
        InterfaceManager.GetInstance().GetScreen<UIChat>().IsDraggable = true;
        base.Complete();
        InterfaceManager.GetInstance().GetScreen<UIScenePhase>().Ready();
    }

    private void Step1()
    {
        var scene = InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office");
        // With the scroll arrows shown, the player is asked to scroll and the step waits for a
        // limit event. Without them, the prompt is skipped by calling the handler directly with
        // sign 1, as if the right-hand limit had been reached.
        if (InterfaceManager.GetInstance().GetScreen<UIScenePhase>().ArrowsVisible)
        {
            scene.OnLimitReached += OnSceneLimitReached;
            ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_1_tutorial_text_01), -250f);
        }
        else
        {
            OnSceneLimitReached(scene, 1);
        }
    }

    private void OnSceneLimitReached(Scene sender, int sign)
    {
        // Only sign 1 moves on. For any other sign the handler stays attached and waits for the
        // next limit. OnCentered is subscribed before Center() is called so the centering event is
        // caught.
        if (sign == 1)
        {
            sender.OnLimitReached -= OnSceneLimitReached;
            InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office").OnCentered += OnSceneCentered;
            InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office").Center();
        }
    }

    private void OnSceneCentered(Scene sender)
    {
        sender.OnCentered -= OnSceneCentered;
        // Hiding both arrows after centering stops further scrolling prompts for the rest of the
        // tutorial.
        InterfaceManager.GetInstance().GetScreen<UIScenePhase>().ArrowLeft.IsVisible = false;
        InterfaceManager.GetInstance().GetScreen<UIScenePhase>().ArrowRight.IsVisible = false;
        Step2();
    }

    private void Step2()
    {
        desk.SetActive(true);
        // The computer is activated and subscribed before the dialog and highlight, so it is
        // clickable as soon as it is pointed out.
        var interactiveObject = InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office").GetInteractiveObject("computer", "nerea");
        interactiveObject.IsActive = true;
        interactiveObject.OnClick += OnComputerClick;
        ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_1_tutorial_text_02));
        Highlight(interactiveObject, highlightItemsContainer);
        // The first timer start after this point is stopped at once, keeping the vulnerability
        // timer paused during the explanation; OnVulnerabilityWindowHide starts it again.
        InterfaceManager.GetInstance().GetScreen<UIVulnerability>().OnTimerStarted += OnVulnerabilityTimerStarted;
    }

    private void OnVulnerabilityTimerStarted(UIVulnerability sender)
    {
        sender.OnTimerStarted -= OnVulnerabilityTimerStarted;
        InterfaceManager.GetInstance().GetScreen<UIVulnerability>().StopTimer();
    }

    private void OnComputerClick(InteractiveObjectBase sender)
    {
        // Each click handler unsubscribes itself first, so a second click cannot run the following
        // step again.
        sender.OnClick -= OnComputerClick;
        desk.SetActive(false);
        StopLastHighlight();
        Step3();
    }

    private void Step3()
    {
        // Two highlights are added here; OnVulnerabilityWindowHide calls StopLastHighlight twice
        // to remove both.
        Highlight(InterfaceManager.GetInstance().GetScreen<UIVulnerability>().Container, highlightItemsContainer);
        Highlight(InterfaceManager.GetInstance().GetScreen<UIChat>().Container, highlightItemsContainer);
        // The chat is held open and in place while it is explained, and is released in
        // OnVulnerabilityWindowHide and again in Complete.
        InterfaceManager.GetInstance().GetScreen<UIChat>().CanClose = false;
        InterfaceManager.GetInstance().GetScreen<UIChat>().IsDraggable = false;
        // Closing this dialog invokes OnVulnerabilityWindowHide, which runs the next step.
        ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_1_tutorial_text_03), new Vector2(0, 140f), OnVulnerabilityWindowHide);
    }

    private void OnVulnerabilityWindowHide()
    {
        StopLastHighlight();
        StopLastHighlight();
        InterfaceManager.GetInstance().GetScreen<UIChat>().CanClose = true;
        InterfaceManager.GetInstance().GetScreen<UIChat>().IsDraggable = true;
        InterfaceManager.GetInstance().GetScreen<UIChat>().Hide();
        InterfaceManager.GetInstance().GetScreen<UIVulnerability>().StartTimer();
        ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_1_tutorial_text_04), new Vector2(0, 120f));
        // The label is the name of the scene that office door "2" leads to, looked up by the
        // door's SceneId and Target and read in the current culture.
        var doorData = AppLogic.GetInstance().Data.GetScene("office").GetDoor("2");
        doorLabel.text = AppLogic.GetInstance().Data.GetScene(doorData.SceneId, doorData.Target).Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        door.SetActive(true);
        var interactiveObject = InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GetScene("office").GetInteractiveObject<Door>("2");
        interactiveObject.IsActive = true;
        interactiveObject.OnClick += OnDoorClick;
        Highlight(interactiveObject.gameObject, highlightItemsContainer);
    }

    private void OnDoorClick(InteractiveObjectBase sender)
    {
        sender.OnClick -= OnDoorClick;
        door.SetActive(false);
        StopLastHighlight();
        // The last message of this phase; dismissing it ends the tutorial.
        ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_1_tutorial_text_05), () => Tutorial.GetInstance().Complete());
    }

    #endregion Methods
}
