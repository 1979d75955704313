/*
 * Shows a door button that sends the phase-scene screen to another scene of the current case. Data
 * finds this door by Id in its own scene's data, and falls back to the app-wide data for the same
 * scene and target. When the scene starts showing, the door looks up its destination in the
 * current case's phase one. If that destination is missing, the door is forced inactive and its
 * panel is hidden. The label always shows the destination's name for the current culture, and a
 * click passes the sceneData found here to UIScenePhase.GoToScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class Door : InteractiveObjectBase {

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private Text label;

    private SceneData sceneData;

    private DoorData Data 
    { 
        get
        {
            var doorData = Scene.Data.GetDoor(Id);
            // Used when the scene's own data has no door with this Id; the app-wide lookup uses
            // the same scene Id and Target.
            if (doorData == null) doorData = AppLogic.GetInstance().Data.GetScene(Scene.Id, Scene.Target).GetDoor(Id);
            return doorData;
        }
    }

    protected override void SceneShowStarted ()
    {
        base.SceneShowStarted();

        sceneData = AppLogic.GetInstance().CurrentCase.PhaseOne.GetScene(Data.SceneId, Data.Target);
        // sceneData is also the value TriggerClick passes on, so this step must run before any
        // click.
        ForceInactive = sceneData == null;
        panel.SetActive (IsActive);
        // The name is read from app-wide scene data, not from sceneData, so it does not depend on
        // the current case having this scene.
        label.text = AppLogic.GetInstance().Data.GetScene (Data.SceneId, Data.Target).Name
            [LocaleManager.GetInstance().CurrentCulture];
    }

    protected override void TriggerClick ()
    {
        TryToRestoreCursor();
        InterfaceManager.GetInstance().GetScreen<UIScenePhase>().GoToScene(sceneData);
    }

}
