/*
 * Drives a pooled cursor that follows the pointer in canvas units. When a drag ends, the cursor
 * returns itself to the cursor manager's pool, and if the pointer was released outside the scroll
 * rect, it has the subclass create an item there. Show must run before any drag because it sets
 * the scroll rect and manager the handlers use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class BetterScrollRectBaseCursor : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    private BetterScrollRect scrollRect;
    protected BetterScrollRectCursorManager cursorManager;

    public BetterScrollRect ScrollRect
    {
        get
        {
            return scrollRect;
        }
    }

    public virtual void Show(BetterScrollRect scrollRect)
    {
        this.scrollRect = scrollRect;

        cursorManager = scrollRect.GetComponent<BetterScrollRectCursorManager>();
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // The screen-pixel delta is divided by the canvas scale factor to match local units; z is
        // pinned to 0.
        Vector3 newPos = transform.localPosition;
        newPos.x += eventData.delta.x / scrollRect.Canvas.scaleFactor;
        newPos.y += eventData.delta.y / scrollRect.Canvas.scaleFactor;
        newPos.z = 0;
        transform.localPosition = newPos;
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        cursorManager.ReturnCursor(this);

        // Dropping inside the scroll rect only returns the cursor.
        if (!scrollRect.ContainsPoint(eventData))
        {
            CreateItem(eventData);
        }
    }

    protected abstract void CreateItem(PointerEventData eventData);
}
