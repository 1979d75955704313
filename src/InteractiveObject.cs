/*
 * Drives a clickable scene element that reads its entry from the owning scene's data when the
 * scene starts showing, picks one of several visual states from that entry, and on click sends its
 * dialogs to the chat screen and plays it on the scene phase screen. SceneShowStarted must run
 * before Init and TriggerClick, because it sets data and IsEnabled, which both of them read.
 * Anchors for score and shield effects come from the current state when it overrides them, and
 * otherwise from the object's own fields.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InteractiveObject : InteractiveObjectBase
{
    public enum Orientation
    {
        Left,
        Right
    }

    /// <summary>
    /// A named visual variant: optional anchor overrides plus a set of objects that are shown or
    /// hidden together when the variant is chosen.
    /// </summary>
    [Serializable]
    public class StateData
    {
        [SerializeField]
        private string id;
        [SerializeField]
        private RectTransform pivot;
        [SerializeField]
        private RectTransform score;
        [SerializeField]
        private RectTransform shield;
        [SerializeField]
        private GameObject[] targets;

        public string Id
        {
            get { return id; }
        }

        public RectTransform Pivot
        {
            get { return pivot; }
        }

        public RectTransform Score
        {
            get { return score; }
        }

        public RectTransform Shield
        {
            get { return shield; }
        }

        public GameObject[] Targets
        {
            get { return targets; }
        }

        public void Toggle(bool visible)
        {
            targets.ForEach(t => t.SetActive(visible));
        }
    }

    [SerializeField]
    private string target;
    [SerializeField]
    private RectTransform pivot;
    [SerializeField]
    private RectTransform score;
    [SerializeField]
    private RectTransform shield;

    [SerializeField]
    private Orientation orientation = Orientation.Right;

    [SerializeField]
    private List<StateData> states;
    private StateData currentState;

    private InteractiveObjectData data;

    public string Target
    {
        get { return target; }
    }

    public RectTransform Pivot
    {
        // Unity's object truth test means an unassigned state anchor falls back to the object's
        // own pivot; Score and Shield follow the same rule.
        get { return currentState != null && currentState.Pivot ? currentState.Pivot : pivot; }
    }

    public RectTransform Score
    {
        get { return currentState != null && currentState.Score ? currentState.Score : score; }
    }

    public RectTransform Shield
    {
        get { return currentState != null && currentState.Shield ? currentState.Shield : shield; }
    }

    public List<StateData> States
    {
        get { return states; }
    }

    public StateData CurrentState
    {
        get { return currentState; }
    }

    public InteractiveObjectData Data
    {
        get { return data; }
    }    

    public override void Init()
    {
        base.Init();

        // Replays an object without a click when it found data and the user data already holds
        // that data for this scene. The dialogs, shield and cursor are restored, then the object
        // is disabled.
        if(IsEnabled && DataLoader<UserDataManager, UserData>.GetInstance().HasInteractiveObject(Scene.Data, data))
        {
            ShowMessages(data.Dialogs);

            if(Data.Vulnerability != InteractiveObjectData.VulnerabilityType.None)
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIScenePhase>().EmitInteractiveObjectShield(this);
            }

            TryToRestoreCursor();

            IsEnabled = false;
        }
    }

    protected override void SceneShowStarted()
    {
        base.SceneShowStarted();

        data = Scene.Data.GetInteractiveObject(Id, target);
        // With no matching entry in the scene data, the object stays disabled, and the same
        // found/not-found flag is passed to SetDisabledColor.
        SetDisabledColor(data != null);
        IsEnabled = data != null;

        if(data != null)
        {
            // Every state is hidden before the match is shown, so only one state's targets stay
            // active. A non-empty state id with no match leaves them all hidden and logs a
            // warning.
            currentState = states.FirstOrDefault(s => s.Id.Equals(data.State));
            states.ForEach(s => s.Toggle(false));

            if(currentState != null)
            {
                currentState.Toggle(true);
            }
            else if(!string.IsNullOrEmpty(data.State))
            {
                Debug.LogWarningFormat("[{0}] No state found with id: '{1}'", Id, data.State);
            }

            // An entry with zero dialogs still enables the object but sets ForceInactive.
            ForceInactive = data.Dialogs.Count == 0;
        }
        else
        {
            // Without data, the first listed state is shown by default; an empty list shows
            // nothing.
            currentState = states.FirstOrDefault();
            states.ForEach(s => s.Toggle(false));

            if (currentState != null)
            {
                currentState.Toggle(true);
            }

            ForceInactive = false;
        }
    }

    protected override void TriggerClick()
    {
        IsEnabled = false;

        ShowMessages(data.Dialogs);

        // Only vulnerable objects open the vulnerability screen, which is placed by the serialized
        // orientation (Right by default).
        if (data.Vulnerability != InteractiveObjectData.VulnerabilityType.None)
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UIVulnerability>().Show(this, orientation);
        }

        Controller<InterfaceManager>.GetInstance().GetScreen<UIScenePhase>().PlayInteractiveObject(Scene.Data, this);

        TryToRestoreCursor();
    }

    private void ShowMessages(IEnumerable<DialogData> dialogs)
    {
        Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().AddMessages(dialogs);
    }
}
