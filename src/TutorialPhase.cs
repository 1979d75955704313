/*
 * Base for one tutorial step: subclasses override Run and Complete and call Highlight on UI
 * targets, keeping the handles the Tutorial controller returns on a stack. StopLastHighlight
 * removes the newest highlight, while Complete and Dispose clear them all; Dispose also hides the
 * modal dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TutorialPhase : MonoBehaviour
{
    [SerializeField]
    private int id;
    [SerializeField]
    private Color highlightColor = Color.white;
    [SerializeField]
    private float highlightPadding = 10f;

    /// <summary>
    /// Last in, first out, so StopLastHighlight undoes the latest Highlight; popping an empty stack
    /// throws InvalidOperationException.
    /// </summary>
    private Stack<TutorialHighlightItem> highlights = new Stack<TutorialHighlightItem>();

    public int Id
    {
        get { return id; }
    }

    protected abstract UIModalCharacter ModalDialog { get; }

    public virtual void Run()
    {
    }

    public virtual void Complete()
    {
        StopHighlights();
    }

    public void Dispose()
    {
        StopHighlights();
        ModalDialog.Hide();
    }

    private void StopHighlights()
    {
        while (highlights.Count > 0)
        {
            StopLastHighlight();
        }
    }

    protected void Highlight(Component target, Transform parent)
    {
        Highlight(target.gameObject, parent);
    }

    protected void Highlight(GameObject target, Transform parent)
    {
        // The target needs a RectTransform; colour and padding come from this phase's inspector
        // fields.
        highlights.Push(Controller<Tutorial>.GetInstance().Highlight(target.GetComponent<RectTransform>(), parent, highlightColor, highlightPadding));
    }

    protected void StopLastHighlight()
    {
        Controller<Tutorial>.GetInstance().StopHighlighting(highlights.Pop());
    }
}
