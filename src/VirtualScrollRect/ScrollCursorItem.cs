/*
 * List item whose drags scroll its parent BetterScrollRect until the pointer leaves the rect
 * captured at drag start. At that point the scroll drag is ended, the scroll rect is disabled, and
 * the cursor manager spawns a cursor carrying this item's Data, which follows the rest of the
 * drag. On release the scroll rect is re-enabled and the cursor's end-drag runs, which returns the
 * cursor and may create a drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace VirtualScrollRect
{
    public abstract class ScrollCursorItem<T, U, V> : BetterScrollItem<V>, IDragHandler, IBeginDragHandler, IEndDragHandler, ICancelableItem where T : BetterScrollRectCursor<U, V> where U : BetterScrollRectDrop<V> where V : class, new()
    {
        private BetterScrollRect scrollRect;
        private BetterScrollRectCursorManager cursorManager;

        protected Rect cornersRect;

        private T draggableCursor;

        public bool Canceled
        {
            get; set;
        }

        protected virtual void Start()
        {
            scrollRect = GetComponentInParent<BetterScrollRect>();

            cursorManager = scrollRect.GetComponent<BetterScrollRectCursorManager>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            scrollRect.OnBeginDrag(eventData);

            // Computed once per drag and reused for every pointer test in OnDrag.
            cornersRect = scrollRect.CalculateRect();

            Canceled = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            scrollRect.OnDrag(eventData);

            if (!Canceled)
            {
                bool overlaps = scrollRect.ContainsPoint(eventData, cornersRect);
            
                if(!overlaps)
                {
                    // Ended before IsEnabled is cleared, because BetterScrollRect ignores events
                    // while disabled.
                    scrollRect.OnEndDrag(eventData);

                    Canceled = true;
                    scrollRect.IsEnabled = false;

                    OnBeginScrollCanceled(eventData);
                } else
                {
                    scrollRect.IsEnabled = true;
                }
            } else
            {
                OnScrollCanceled(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Re-enabled first so the following OnEndDrag reaches the base ScrollRect.
            scrollRect.IsEnabled = true;

            scrollRect.OnEndDrag(eventData);
            // A cursor exists only if this drag left the rect.
            if(draggableCursor)
            {
                draggableCursor.OnEndDrag(eventData);
                draggableCursor = null;
            }
        }

        protected virtual void OnBeginScrollCanceled(PointerEventData eventData)
        {
            // Assigned before any later OnDrag, since Canceled was set just before this call and
            // those events go to OnScrollCanceled.
            draggableCursor = cursorManager.CreateCursor<T, U, V>(eventData, Data);
        }

        protected virtual void OnScrollCanceled(PointerEventData eventData)
        {
            draggableCursor.OnDrag(eventData);
        }
    }
}
