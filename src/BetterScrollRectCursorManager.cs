/*
 * Holds the cursor and drop pools for the BetterScrollRect on the same object. Each create call
 * takes an object from its pool, places it at the pointer's canvas-unit position and gives it the
 * data; cursors are also shown so they can be dragged. The return methods hand objects back to
 * their pools.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BetterScrollRect))]
public class BetterScrollRectCursorManager : MonoBehaviour
{
    private BetterScrollRect scrollRect;

    [SerializeField]
    private PooleableBehaviour cursorPool;
    [SerializeField]
    private PooleableBehaviour dropPool;

    protected virtual void Awake()
    {
        scrollRect = GetComponent<BetterScrollRect>();
    }

    public T CreateCursor<T, U, V>(PointerEventData eventData, V data) where T : BetterScrollRectCursor<U, V> where U : BetterScrollRectDrop<V> where V : class, new()
    {
        T item = cursorPool.Get<T>();

        // Position and data are set before Show, which only records the scroll rect and manager.
        item.transform.localPosition = scrollRect.GetCalculatedPoint(eventData);

        item.SetData(data);

        item.Show(scrollRect);

        return item;
    }

    public void ReturnCursor<T>(T item) where T : BetterScrollRectBaseCursor
    {
        cursorPool.Return(item);
    }

    public T CreateDrop<T, U>(PointerEventData eventData, U data) where T : BetterScrollRectDrop<U> where U : class, new()
    {
        T item = dropPool.Get<T>();

        // Drops are not shown; they keep only position and data.
        item.transform.localPosition = scrollRect.GetCalculatedPoint(eventData);

        item.SetData(data);

        return item;
    }

    public void ReturnDrop<T, U>(T item) where T : BetterScrollRectDrop<U> where U : class, new()
    {
        dropPool.Return<T>(item);
    }
}
