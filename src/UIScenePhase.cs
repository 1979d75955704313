/*
 * Scene phase, where the player moves between Scene children, found once in Awake, looking for
 * interactive objects. Showing places the case's first PhaseOne scene in its intro position. Run
 * sets up its objects and slides it into normal position, and PostRun follows once the scene
 * reports it is centered. Playing an object opens the chat, may emit a vulnerability shield and a
 * score text, records the object in user data and validates.
 */
using System;
using System.Linq;
using UnityEngine;

public class UIScenePhase : UIPhase
{
    [SerializeField]
    private SceneArrow arrowLeft;
    [SerializeField]
    private SceneArrow arrowRight;
    [SerializeField]
    private float arrowMovementSpeed;
    [SerializeField]
    private ShieldEmitter shieldEmitter;

    private Scene[] scenes;
    private Scene currentScene;

    public Scene CurrentScene
    {
        get { return currentScene; }
    }

    public SceneArrow ArrowLeft
    {
        get { return arrowLeft; }
    }

    public SceneArrow ArrowRight
    {
        get { return arrowRight; }
    }

    public float ArrowMovementSpeed
    {
        get { return arrowMovementSpeed; }
    }

    public bool ArrowsVisible
    {
        get { return arrowLeft.IsVisible || arrowRight.IsVisible; }
    }

    protected override void Awake()
    {
        base.Awake();

        // Inactive children are included, so hidden scenes are found too.
        scenes = GetComponentsInChildren<Scene>(true);
    }

    /// <summary>
    /// Matches by id only and returns the first such scene, or null.
    /// </summary>
    public Scene GetScene(string id)
    {
        return scenes.FirstOrDefault(s => s.Id.Equals(id));
    }

    /// <summary>
    /// Matches both id and target, so scenes that share an id can still differ by target. Returns
    /// null when none matches.
    /// </summary>
    private Scene GetScene(SceneData data)
    {
        return scenes.FirstOrDefault(s => s.Id.Equals(data.Id) && s.Target.Equals(data.Target));
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        // The intro shows beside the case's first scene
        currentScene = GetScene(Controller<AppLogic>.GetInstance().CurrentCase.PhaseOne.Scenes.First());
        currentScene.Show();
        currentScene.SetIntroPos();

        arrowLeft.IsVisible = false;
        arrowRight.IsVisible = false;
    }

    public override void Run()
    {
        base.Run();

        currentScene.InitInteractiveObjects();
        // One-shot: OnSceneCentered unsubscribes itself, so PostRun runs once per Run.
        currentScene.OnCentered += OnSceneCentered;
        currentScene.SetNormalPos(false);
    }

    private void OnSceneCentered(Scene sender)
    {
        sender.OnCentered -= OnSceneCentered;

        PostRun();
    }

    public void GoToScene(SceneData data)
    {
        // LeaveScene has to run while currentScene is still the old scene.
        LeaveScene();

        currentScene = GetScene(data);
        currentScene.Show();
        // Unlike Run, a scene reached by navigation neither waits for centering nor calls PostRun.
        currentScene.SetNormalPos(true);
        currentScene.InitInteractiveObjects();
    }

    private void LeaveScene()
    {
        // The chat and the shields belong to the scene shown; they are rebuilt from the found objects
        currentScene.OnCentered -= OnSceneCentered;
        currentScene.Hide();
        currentScene.Dispose();
        shieldEmitter.Dispose();
        Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Clear();
    }

    public void PlayInteractiveObject(SceneData sceneData, InteractiveObject interactiveObject)
    {
        Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Open();

        if (interactiveObject.Data.Vulnerability != InteractiveObjectData.VulnerabilityType.None)
        {
            EmitInteractiveObjectShield(interactiveObject);
        }

        // When the object emits a score, recording and validation run after the score text
        // animation; otherwise they run at once.
        Action add = () =>
        {
            DataLoader<UserDataManager, UserData>.GetInstance().AddInteractiveObject(sceneData, interactiveObject.Data);
            Validate();
        };

        if (interactiveObject.Data.EmitScore)
        {
            TextEmitter.Emit(interactiveObject, false, null, add);
        }
        else
        {
            add();
        }
    }

    public void EmitInteractiveObjectShield(InteractiveObject interactiveObject)
    {
        shieldEmitter.Emit(interactiveObject);
    }

    public override bool Validate()
    {
        var userData = DataLoader<UserDataManager, UserData>.GetInstance();
        // For example, with two scenes whose targets are {a, b} and {c}, all three must be
        // recorded. Non-target objects never count.
        var result = Controller<AppLogic>.GetInstance().CurrentCase.PhaseOne.Scenes.All(s => s.InteractiveObjects.Where(i => i.IsTarget).All(i => userData.HasInteractiveObject(s, i)));

        // A failed check stays silent here, since Validate runs after every played object.
        if (result)
        {
            Controller<AppLogic>.GetInstance().PlayOk();

            ShowEndTipAndComplete(() => {
                Controller<InterfaceManager>.GetInstance().GetScreen<UICaseOverview>().Show();
            });
        }

        return result;
    }

    protected override void ResetProgress()
    {
        // All recorded objects of the case are removed, then the base removes the phase's hints.
        DataLoader<UserDataManager, UserData>.GetInstance().RemoveInteractiveObjects(Controller<AppLogic>.GetInstance().CurrentCase.Id);

        base.ResetProgress();
    }

    protected override void HideStarted(UIWindow sender)
    {
        base.HideStarted(sender);

        // The chat and the vulnerability panel are separate screens, so they are hidden together
        // with the phase.
        Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Hide();
        Controller<InterfaceManager>.GetInstance().GetScreen<UIVulnerability>().Hide();
    }

    public override void Dispose()
    {
        base.Dispose();

        // Runs after the base has disposed the text emitter, and tears down the current scene, the
        // shields and the chat.
        LeaveScene();
    }
}
