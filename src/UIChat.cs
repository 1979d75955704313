/*
 * Chat panel that appends pooled UIChatMessage bubbles for a sequence of dialog lines, switching
 * side whenever the speaker changes. The last speaker and side persist across AddMessages calls
 * until Clear resets them, so successive batches continue one conversation. CanClose can block
 * Close, and dragging moves the container unless IsDraggable is off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIChat : UIBaseScreen, IDragHandler
{
    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private PooleableBehaviour messagePool;

    private bool canClose = true;
    private bool isDraggable = true;
    private string lastCharacterId;
    /// <summary>
    /// Always -1 or 1. It starts at -1, so the first speaker after a Clear is on the left.
    /// </summary>
    private int side = -1;

    public RectTransform Container
    {
        get { return container; }
    }

    public bool CanClose
    {
        set { canClose = value; }
    }

    public bool IsDraggable
    {
        set { isDraggable = value; }
    }

    public void AddMessages(IEnumerable<DialogData> data)
    {
        foreach (var dialog in data)
        {
            // Each speaker keeps a side until the other one talks
            if (lastCharacterId != null && !dialog.CharacterId.Equals(lastCharacterId))
            {
                side = -side;
            }

            lastCharacterId = dialog.CharacterId;

            var message = messagePool.Get<UIChatMessage>();
            message.Load(dialog, side);
            message.transform.SetAsLastSibling();
        }
    }

    public void Clear()
    {
        messagePool.Clear();
        lastCharacterId = null;
        side = -1;
    }

    public void Open()
    {
        Show();
    }

    public void Close()
    {
        if (canClose)
        {
            Hide();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isDraggable)
        {
            return;
        }

        // The pointer delta is in screen pixels, so dividing by the canvas scale factor gives
        // canvas units. For example, a 10 px drag at scale 2 moves the container 5 units.
        container.anchoredPosition += eventData.delta / Controller<InterfaceManager>.GetInstance().Canvas.scaleFactor;
    }
}
