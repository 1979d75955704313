/*
 * Runs the tutorial for the current game phase and records completion per phase in settings, under
 * a key built from the phase id, where -1 means not completed. It also hands out dashed highlight
 * borders from a pool and works out a canvas position and size that frame each target rect.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : Controller<Tutorial>, IDisposable
{
    private const string tutorialCompletedKey = "tutorial_phase_{0}_completed";

    [SerializeField]
    private GameObject background;

    /// <summary>
    /// Filled in Awake from the TutorialPhase components on this object; Run picks one by the
    /// current phase id.
    /// </summary>
    private TutorialPhase[] phases;
    private TutorialPhase currentPhase;
    private bool isRunning;

    [SerializeField]
    private PooleableBehaviour dashedBorderPool;

    public bool IsRunning
    {
        get { return isRunning; }
    }

    protected override void Awake()
    {
        base.Awake();

        phases = GetComponents<TutorialPhase>();
    }

    public void DoReset()
    {
        // Only phases 1, 2 and 3 are reset, to -1, which IsCompleted reads as not done.
        Controller<SettingsController>.GetInstance().SetValue(string.Format(tutorialCompletedKey, 1), -1);
        Controller<SettingsController>.GetInstance().SetValue(string.Format(tutorialCompletedKey, 2), -1);
        Controller<SettingsController>.GetInstance().SetValue(string.Format(tutorialCompletedKey, 3), -1);
    }

    public void Run()
    {
        isRunning = true;
        background.SetActive(true);

        currentPhase = phases.FirstOrDefault(p => p.Id == Controller<AppLogic>.GetInstance().CurrentPhase.Id);
        currentPhase.Run();
    }

    public bool IsCompleted(int phaseId)
    {
        // An unset key defaults to -1, so a phase counts as completed only once a value other than
        // -1 is stored.
        return Controller<SettingsController>.GetInstance().GetValue(string.Format(tutorialCompletedKey, phaseId), -1) != -1;
    }

    private void MarkAsCompleted(bool completed)
    {
        Controller<SettingsController>.GetInstance().SetValue(string.Format(tutorialCompletedKey, Controller<AppLogic>.GetInstance().CurrentPhase.Id), completed ? 1 : -1);
    }

    public void Complete()
    {
        // Completion is stored under the current phase's id before the phase itself is told to
        // complete.
        isRunning = false;
        background.SetActive(false);

        MarkAsCompleted(true);

        currentPhase.Complete();
    }

    public void Dispose()
    {
        isRunning = false;
        background.SetActive(false);

        // Dispose can run when no phase was started; the reference is then cleared, so a second
        // call leaves the phase alone.
        if (currentPhase)
        {
            currentPhase.Dispose();
            currentPhase = null;
        }
    }

    public override void Init()
    {
        InitCompleted();
    }

    public override void Load()
    {
        base.Load();

        LoadCompleted();
    }    

    public TutorialHighlightItem Highlight(RectTransform rectTransform, Transform parent, Color color, float padding)
    {
        TutorialHighlightItem highlight = dashedBorderPool.Get<TutorialHighlightItem>();

        highlight.Calculate(rectTransform, color, padding);

        if(parent != null)
        {
            highlight.transform.SetParent(parent, false);
        }

        return highlight;
    }

    public void CalculatePosition(TutorialHighlightItem item, RectTransform rectTransform, Color color, float padding)
    {
        // GetWorldCorners fills the corners as bottom-left, top-left, top-right, bottom-right, so
        // indices 1 and 3 are opposite corners.
        Vector3[] corners = new Vector3[4];

        rectTransform.GetWorldCorners(corners);

        Vector3 topLeft = Controller<InterfaceManager>.GetInstance().Canvas.worldCamera.WorldToScreenPoint(corners[1]);
        Vector3 bottomRight = Controller<InterfaceManager>.GetInstance().Canvas.worldCamera.WorldToScreenPoint(corners[3]);

        float scale = Controller<InterfaceManager>.GetInstance().Canvas.scaleFactor;

        // Screen pixels are divided by the canvas scale. With scale 2, top-left (100, 300) and
        // bottom-right (300, 100), the size is 100 by 100 and the position is (100, 100).
        float width = (bottomRight.x - topLeft.x) / scale;
        float height = (topLeft.y - bottomRight.y) / scale;

        Vector2 position = new Vector2(topLeft.x + (bottomRight.x - topLeft.x) / 2f, bottomRight.y + (topLeft.y - bottomRight.y) / 2f) / scale;
        Vector2 size = new Vector2(width, height);

        // Padding is added once to the width and once to the height, so each side grows by half of
        // it.
        size += Vector2.one * padding;

        item.Position = position;
        item.Size = size;
        item.Color = color;
    }
    
    public void StopHighlighting(TutorialHighlightItem highlight)
    {
        dashedBorderPool.Return(highlight);
    }

    public void StopHighlighting()
    {
        dashedBorderPool.Clear();
    }
}
