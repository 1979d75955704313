/*
 * Cursor carrying one data object. When released outside the scroll rect, it asks the cursor
 * manager for a drop of type T at the pointer, handing over the same data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class BetterScrollRectCursor<T, U> : BetterScrollRectBaseCursor, IBetterScrollRectCursorItem<U> where T : BetterScrollRectDrop<U> where U : class, new()
{
    private U data;
    public U Data
    {
        get
        {
            return data;
        }
    }

    public virtual void SetData(U data)
    {
        this.data = data;
    }

    public bool CompareData(U data)
    {
        // object.Equals, so two null values compare equal.
        return object.Equals(Data, data);
    }

    protected override void CreateItem(PointerEventData eventData)
    {
        cursorManager.CreateDrop<T, U>(eventData, data);
    }
}
