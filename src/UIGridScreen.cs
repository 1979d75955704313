/*
 * Base for screens that fill rows with pooled item views built from a data sequence. Subclasses
 * supply Data and Process to bind each item. They also supply ProcessEvents, which subscribes when
 * isReturn is false and unsubscribes when it is true. Load takes items from the pool and lays them
 * out row by row. Clear unsubscribes every used item before handing them back to the pool.
 * ShowStarted resets the scroll position each time the screen starts showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class UIGridScreen<T, U> : UIBaseScreen where T : MonoBehaviour where U : class
{
    protected IEnumerable<T> Items
    {
        get
        {
            return this.pool.GetUsedItems<T>();
        }
    }

    protected abstract IEnumerable<U> Data { get; }

    [SerializeField]
    private bool randomize;
    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private Vector2 scrollRectResetPosition;
    [SerializeField]
    private PooleableBehaviour pool;
    [SerializeField]
    private Transform[] rows;
    [SerializeField]
    private int itemsPerRow;

    protected abstract void Process(T item, U data);
    protected abstract void ProcessEvents(T item, bool isReturn);

    protected void Clear()
    {
        foreach(T lItem in this.pool.GetUsedItems<T>())
        {
            this.ProcessEvents(lItem, true);
        }

        this.pool.Clear();
    }

    protected void Load()
    {
        int lItemCount = 0;
        int lRow = 0;

        // When randomize is set, Data is enumerated through the Randomize extension instead of in
        // its own order.
        foreach (U data in this.randomize ? this.Data.Randomize() : this.Data)
        {
            T lPooledItem = this.pool.Get<T>();

            this.Process(lPooledItem, data);
            this.ProcessEvents(lPooledItem, false);

            Transform lRowTransform = this.rows[lRow];

            lPooledItem.transform.SetParent(lRowTransform, false);
            lPooledItem.transform.SetAsLastSibling();

            lItemCount++;

            // With itemsPerRow 3, items 1 to 3 go to rows[0] and item 4 to rows[1]. Data must hold
            // no more than rows.Length times itemsPerRow entries, since lRow indexes rows
            // directly.
            if (lItemCount % this.itemsPerRow == 0)
            {
                lRow++;
            }
        }
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        this.scrollRect.normalizedPosition = this.scrollRectResetPosition;
    }
}
