/*
 * Virtualises a scroll list. It keeps only enough pooled item views to cover the viewport, plus up
 * to two spares. Whenever a view leaves the viewport on one side, it is moved to the other side,
 * rebound to the neighbouring data index, and the content is shifted by that view's size so
 * nothing visibly jumps. Init must run first: it binds the initial views and takes over the
 * scrollbars. Each LateUpdate recycles views (OnDrag does it while dragging), then recomputes
 * total and offset lengths from every data item's size to drive the scrollbars. Scrollbar moves
 * push the content and leave a velocity for the next recycling pass.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetterScrollRect : ScrollRect
{
    /// <summary>
    /// Supplies item views and takes them back when data shrinks.
    /// </summary>
    [SerializeField]
    private PooleableBehaviour itemPool;

    /// <summary>
    /// When set, data indices wrap around DataCount in both directions and Init hides the
    /// scrollbars, since a wrapping list has no ends.
    /// </summary>
    [SerializeField]
    private bool loop;

    private BaseAdapter adapter;

    /// <summary>
    /// Optional; when present, its spacing is added between items in every size and shift
    /// calculation.
    /// </summary>
    private HorizontalOrVerticalLayoutGroup contentLayout;
    /// <summary>
    /// Cap on view count, set only when content fitted before a data change: the fitting views plus
    /// two spares, matching Init.
    /// </summary>
    private int contentMaxItemCount;

    /// <summary>
    /// Data index bound to the first child view; endIndex is the one bound to the last child view.
    /// </summary>
    private int startIndex;
    private int endIndex;

    private bool initialized;

    /// <summary>
    /// True while every item fits in the viewport along the scroll axis; recycling is skipped then
    /// and offsetSize stays zero.
    /// </summary>
    private bool contentFits = true;

    /// <summary>
    /// Summed size of all data items plus spacing, along with offsetSize, the part of that length
    /// lying past the viewport's far edge; together they give scrollbar size and value.
    /// </summary>
    private Vector2 totalSize = Vector2.zero;
    private Vector2 offsetSize = Vector2.zero;


    // Scrollbar positioning
    private Scrollbar hScrollbar;
    private Scrollbar vScrollbar;
    /// <summary>
    /// The first scrollbar callback after setup is swallowed via scrollbarsLoaded;
    /// updatingScrollbars masks the callbacks raised when this class writes the value itself.
    /// </summary>
    private bool scrollbarsLoaded, updatingScrollbars;
    /// <summary>
    /// Last normalised scrollbar value, kept so a new value can be turned into a pixel delta.
    /// </summary>
    private Vector2 currentPos = Vector2.zero;
    /// <summary>
    /// Written by the scrollbar callbacks and consumed, then zeroed, by the next RepositionItems
    /// pass.
    /// </summary>
    private Vector2 scrollbarVelocity = Vector2.zero;

    private bool isDragging;
    private PointerEventData beginDragEvent;

    /// <summary>
    /// Wheel input counts for a single RepositionItems pass: LateUpdate clears the flag every
    /// frame.
    /// </summary>
    private bool isScrolling;
    private PointerEventData scrollEvent;

    /// <summary>
    /// While false, the drag and wheel handlers drop events; ScrollCursorItem switches it off once
    /// a drag leaves the rect.
    /// </summary>
    private bool isEnabled = true;
    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
        }
    }

    /// <summary>
    /// Binds views from index 0 until their summed length covers the viewport. Example: viewport
    /// 300, items 100, spacing 10 gives sums 100, 210, 320, so three views; with 10 data items two
    /// spares are bound to indices 3 and 4. startIndex stays 0.
    /// </summary>
    public virtual void Init<T>(ListAdapter<T> adapter) where T : class, ISizeableItem, new()
    {
        this.adapter = adapter;
        this.adapter.OnDataChanged += AdapterDataChanged;

        contentLayout = content.GetComponent<HorizontalOrVerticalLayoutGroup>();

        // Fill item pool with content items
        int i = 0;
        float sizeAccumulation = 0;
        float maxSize = horizontal ? this.viewport.rect.size.x : viewport.rect.size.y;
        while(i < adapter.DataCount && sizeAccumulation < maxSize)
        {
            Transform instance = itemPool.Get<Transform>();
            this.adapter.SetView(i, instance.gameObject);
            Vector2 size = this.adapter.Get<ISizeableItem>(i).Size;
            sizeAccumulation += horizontal ? size.x : size.y;
            if (i > 0 && contentLayout)
            {
                sizeAccumulation += contentLayout.spacing;
            }

            ++i;
        }

        // Every data item already has a view, so no recycling is needed.
        contentFits = i >= adapter.DataCount;
        if(!contentFits)
        {
            // One for dragging down
            Transform instance = itemPool.Get<Transform>();
            this.adapter.SetView(i++, instance.gameObject);
            if(i < adapter.DataCount)
            {
                // The other for dragging top
                instance = itemPool.Get<Transform>();
                this.adapter.SetView(i++, instance.gameObject);
            }
        }

        // The index of the last child view; with no spares this is the last data index.
        endIndex = this.adapter.ChildCount - 1;

        // The scrollbars are kept privately and removed from the base ScrollRect so it no longer
        // drives them; UpdateCustomScrollbars sets their size and value instead.
        hScrollbar = horizontalScrollbar;
        vScrollbar = verticalScrollbar;

        horizontalScrollbar = null;
        verticalScrollbar = null;

        if(hScrollbar)
        {
            if (loop)
            {
                hScrollbar.gameObject.SetActive(false);
            } else
            {
                hScrollbar.onValueChanged.AddListener(SetHorizontalPosition);
            }
        }

        if (vScrollbar)
        {
            if (loop)
            {
                vScrollbar.gameObject.SetActive(false);
            }
            else
            {
                vScrollbar.onValueChanged.AddListener(SetVerticalPosition);
            }
        }

        initialized = true;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (!isEnabled)
        {
            return;
        }

        base.OnBeginDrag(eventData);
        isDragging = true;
        beginDragEvent = eventData;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (!isEnabled)
        {
            return;
        }

        base.OnDrag(eventData);

        // Recycling shifts content.anchoredPosition, which the base drag state does not know
        // about. Rebuild at PostLayout refreshes the base bounds before the drag is restarted.
        if (RepositionItems())
        {
            Rebuild(CanvasUpdate.PostLayout);
            // Restart scroll since repositioning overrided it
            base.OnBeginDrag(beginDragEvent);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (!isEnabled)
        {
            return;
        }

        base.OnEndDrag(eventData);
        isDragging = false;
    }

    public override void OnScroll(PointerEventData data)
    {
        if (!isEnabled)
        {
            return;
        }

        // The event is kept so that this frame's RepositionItems reads its scrollDelta instead of
        // the base velocity.
        base.OnScroll(data);
        isScrolling = true;
        scrollEvent = data;
    }

    protected override void LateUpdate()
    {
        // The base update applies inertia first, so the velocity read by RepositionItems is this
        // frame's.
        base.LateUpdate();
        if(!initialized)
        {
            return;
        }

        // During a drag, OnDrag already recycles after each move.
        if (!isDragging)
        {
            RepositionItems();
        }

        isScrolling = false;

        UpdateSize();
        UpdateCustomScrollbars();
    }

    /// <summary>
    /// Combines wheel delta (or base velocity) with the pending scrollbar velocity to pick a
    /// direction. Speeds under 0.01 on both axes do nothing. Positive x or negative y counts as
    /// moving toward the start: for example, velocity (0,-50) pulls earlier items in. Views are
    /// moved until one still overlaps the viewport or the indices stop changing. Returns whether
    /// any view moved.
    /// </summary>
    private bool RepositionItems()
    {
        if(contentFits)
        {
            return false;
        }

        Vector2 dragSpeed = Vector2.zero;

        // Dragging velocity only happens when manually dragging, otherwise the velocity is 0
        if (isScrolling)
        {
            dragSpeed += (horizontal ? 1 : -1) * scrollEvent.scrollDelta;
        } else
        {
            dragSpeed += velocity;
        }

        // Scrollbars velocity
        dragSpeed += scrollbarVelocity;
        scrollbarVelocity = Vector2.zero;

        if(Mathf.Abs(dragSpeed.x) < 0.01f && Mathf.Abs(dragSpeed.y) < 0.01f)
        {
            return false;
        }

        bool movingTop = dragSpeed.x > 0 || dragSpeed.y < 0;
        if (movingTop)
        {
            // Without looping, recycling stops at the first data item.
            if (!loop && startIndex <= 0)
            {
                return false;
            }

            // Keep updating top part
            bool changed = false;
            while(MoveItemToTop())
            {
                changed = true;
            }

            return changed;
        }

        bool movingBottom = !movingTop;
        if (movingBottom)
        {
            // Without looping, recycling stops once the last data item is bound.
            if (!loop && endIndex + 1 >= adapter.DataCount)
            {
                return false;
            }

            // Keep updating bottom part
            bool changed = false;
            while (MoveItemToBottom())
            {
                changed = true;
            }

            return changed;
        }

        return false;
    }

    /// <summary>
    /// Takes the last child view. If it is fully outside the viewport, it becomes the first child,
    /// bound to startIndex - 1 (wrapping 0 to DataCount - 1 when looping, clamped at 0 otherwise).
    /// </summary>
    private bool MoveItemToTop()
    {
        RectTransform item = (RectTransform)adapter.GetView(adapter.ChildCount - 1).transform;

        if (OverlapsViewport(item))
        {
            return false;
        }

        int oldStart = startIndex, oldEnd = endIndex;

        // Update top index
        if (loop)
        {
            startIndex = startIndex == 0 ? adapter.DataCount - 1 : startIndex - 1;
        }
        else
        {
            startIndex = Mathf.Max(startIndex - 1, 0);
        }

        endIndex = startIndex + (adapter.ChildCount - 1);

        // Unchanged indices mean the start was already reached without looping, so the loop in
        // RepositionItems ends.
        if (oldStart == startIndex && oldEnd == endIndex)
        {
            return false;
        }

        // Update content
        item.SetAsFirstSibling();
        adapter.SetView(startIndex, item.gameObject);

        // The layout is rebuilt so item.rect reflects the size of the newly bound data before it
        // is used for the shift.
        LayoutRebuilder.ForceRebuildLayoutImmediate(content);

        // Move the entire content so we can see the item
        Vector2 newDelta = item.rect.size;
        newDelta.Scale(horizontal ? Vector2.right : Vector2.up);
        if (contentLayout)
        {
            newDelta += contentLayout.spacing * (horizontal ? Vector2.right : Vector2.up);
        }
        newDelta *= horizontal ? -1 : 1;
        SetContentAnchoredPosition(content.anchoredPosition + newDelta);

        return true;
    }

    /// <summary>
    /// Takes the first child view. If it is fully outside the viewport, it becomes the last child,
    /// bound to endIndex + 1.
    /// </summary>
    private bool MoveItemToBottom()
    {
        RectTransform item = (RectTransform)adapter.GetView(0).transform;

        if (OverlapsViewport(item))
        {
            return false;
        }

        int oldStart = startIndex, oldEnd = endIndex;

        // Update bottom index
        if (loop)
        {
            endIndex = (endIndex + 1) % adapter.DataCount;
        } else
        {
            endIndex = Mathf.Min(endIndex + 1, adapter.DataCount - 1);
        }
        // Derives startIndex from endIndex, wrapping into range. Example: DataCount 10, ChildCount
        // 5, endIndex wrapped to 0 gives (0 - 4 + 10) % 10 = 6.
        startIndex = (endIndex - (adapter.ChildCount - 1) + adapter.DataCount) % adapter.DataCount;

        if (oldStart == startIndex && oldEnd == endIndex)
        {
            return false;
        }

        // Update content
        item.SetAsLastSibling();
        adapter.SetView(endIndex, item.gameObject);

        LayoutRebuilder.ForceRebuildLayoutImmediate(content);

        // Move the entire content so we can see the item
        Vector2 newDelta = item.rect.size;
        newDelta.Scale(horizontal ? Vector2.right : Vector2.up);
        if (contentLayout)
        {
            newDelta += contentLayout.spacing * (horizontal ? Vector2.right : Vector2.up);
        }
        // The opposite shift to MoveItemToTop: down for vertical, right for horizontal.
        newDelta *= horizontal ? 1 : -1;
        SetContentAnchoredPosition(content.anchoredPosition + newDelta);

        return true;
    }

    /// <summary>
    /// Rebuilds both lengths from scratch on every call. Example, vertical with 10 items of 100,
    /// spacing 10, endIndex 4, and the last view poking 40 below the viewport: totalSize.y = 1100 -
    /// 10 = 1090; offsetSize.y = (40 + 10) + 5 × 110 - 10 = 590.
    /// </summary>
    private void UpdateSize()
    {
        totalSize = Vector2.zero;
        offsetSize = Vector2.zero;

        UpdateContentFits();

        Vector2 spacing = Vector2.zero;
        if (contentLayout)
        {
            spacing = contentLayout.spacing * (horizontal ? Vector2.right : Vector2.up);
        }

        for (int i = 0; i < adapter.DataCount; ++i)
        {
            Vector2 size = adapter.Get<ISizeableItem>(i).Size;

            // Only the scroll axis carries spacing; the other axis simply sums item sizes.
            totalSize += size + spacing;

            if (i == endIndex)
            {
                // Handle the 'in progress' substracted space
                if (!contentFits)
                {
                    if (adapter.ChildCount > 0)
                    {
                        offsetSize += SubstractViewportSize((RectTransform)adapter.GetView(adapter.ChildCount - 1).transform) + spacing;
                    }
                    else
                    {
                        offsetSize += size + spacing;
                    }
                }
                continue;
            }

            // Items after endIndex have no view and count fully as hidden length.
            if (i > endIndex && !contentFits)
            {
                offsetSize += size + spacing;
            }
        }

        // Removes the spacing counted after the last item.
        totalSize -= spacing;
        if(!contentFits)
        {
            offsetSize -= spacing;
        }
    }

    private void UpdateContentFits()
    {
        // The content rect is only current after a forced rebuild, since views may have just been
        // rebound or added.
        LayoutRebuilder.ForceRebuildLayoutImmediate(content);
        float maxSize = horizontal ? this.viewport.rect.size.x : viewport.rect.size.y;
        contentFits = (horizontal ? content.rect.size.x : content.rect.size.y) < maxSize;
    }

    /// <summary>
    /// Handle size is viewport over total, clamped to 0..1; value is offset over scrollable length.
    /// Example: viewport 300, total 1090, offset 590 give size about 0.275 and value 590 / 790,
    /// about 0.747. Only one scrollbar is written per call, horizontal first.
    /// </summary>
    private void UpdateCustomScrollbars()
    {
        // Set so the onValueChanged callbacks raised by these assignments are ignored.
        updatingScrollbars = true;
        if (horizontal && hScrollbar)
        {
            hScrollbar.size = Mathf.Clamp01(viewport.rect.size.x / totalSize.x);
            currentPos.x = offsetSize.x / (totalSize.x - viewport.rect.size.x);
            hScrollbar.value = currentPos.x;
            updatingScrollbars = false;
            return;
        }

        if (vertical && vScrollbar)
        {
            vScrollbar.size = Mathf.Clamp01(viewport.rect.size.y / totalSize.y);
            currentPos.y = offsetSize.y / (totalSize.y - viewport.rect.size.y);
            vScrollbar.value = currentPos.y;
            updatingScrollbars = false;
            return;
        }
    }

    /// <summary>
    /// Converts a value change into pixels over the scrollable length and moves the content left by
    /// that amount. The negated offset goes into scrollbarVelocity, so the next recycling pass runs
    /// in the matching direction.
    /// </summary>
    private void SetHorizontalPosition(float pos)
    {
        if (!scrollbarsLoaded)
        {
            scrollbarsLoaded = true;
            return;
        }

        if (updatingScrollbars)
        {
            return;
        }

        float delta = currentPos.x - pos;
        currentPos.x = pos;

        // Example: total 1090, viewport 300, value falling by 0.1 gives 79 units.
        float offset = (totalSize.x - viewport.rect.size.x) * delta;

        scrollbarVelocity.x = -offset;

        SetContentAnchoredPosition(content.anchoredPosition + offset * Vector2.left);
    }

    private void SetVerticalPosition(float pos)
    {
        if (!scrollbarsLoaded)
        {
            scrollbarsLoaded = true;
            return;
        }

        if (updatingScrollbars)
        {
            return;
        }

        float delta = currentPos.y - pos;
        currentPos.y = pos;

        // Example: value from 0.747 to 0.647 gives offset 79; content moves up 79 and the positive
        // y velocity makes RepositionItems move views toward the end.
        float offset = (totalSize.y - viewport.rect.size.y) * delta;

        scrollbarVelocity.y = offset;

        SetContentAnchoredPosition(content.anchoredPosition + offset * Vector2.up);
    }

    /// <summary>
    /// Axis-aligned test on world corners, where index 0 is bottom-left and index 2 is top-right.
    /// The comparisons are strict, so a view exactly touching the viewport edge counts as outside.
    /// </summary>
    private bool OverlapsViewport(RectTransform item)
    {
        Vector3[] itemCorners = new Vector3[4];
        item.GetWorldCorners(itemCorners);
        Vector3[] viewportCorners = new Vector3[4];
        this.viewport.GetWorldCorners(viewportCorners);

        return viewportCorners[2].x > itemCorners[0].x && viewportCorners[2].y > itemCorners[0].y
            && itemCorners[2].x > viewportCorners[0].x && itemCorners[2].y > viewportCorners[0].y;
    }

    /// <summary>
    /// Returns how far the view reaches past the viewport's right edge and below its bottom edge,
    /// each clamped at zero.
    /// </summary>
    private Vector2 SubstractViewportSize(RectTransform item)
    {
        Vector3[] itemCorners = new Vector3[4];
        item.GetWorldCorners(itemCorners);
        Vector3[] viewportCorners = new Vector3[4];
        this.viewport.GetWorldCorners(viewportCorners);

        // x - right, y - top
        float deltaX = (itemCorners[2].x - viewportCorners[2].x);
        float deltaY = (viewportCorners[0].y - itemCorners[0].y);

        return new Vector2(Mathf.Max(0, deltaX), Mathf.Max(0, deltaY));
    }

    /// <summary>
    /// Brings the view count and bindings in line with the new data. A removal returns the last
    /// views to the pool. An addition takes views while the content still fits, then, up to
    /// contentMaxItemCount, spares. All views are then rebound consecutively from startIndex.
    /// </summary>
    private void AdapterDataChanged(BaseAdapter adapter)
    {
        UpdateSize();

        // Handle size and positions
        int newElements = adapter.DataCount - adapter.ChildCount;
        if (newElements < 0)
        {
            // Data items were removed
            for(int i = 0; i < -newElements; ++i)
            {
                // Return last item to pool
                Transform child = adapter.GetView(adapter.ChildCount - 1).transform;

                // Unset data
                IBaseData baseData = child.GetInterface<IBaseData>();
                if (baseData != null)
                {
                    baseData.UnsetData();
                }

                // Return to pool
                itemPool.Return<Transform>(child);
            }
        } else if (newElements > 0)
        {
            // Data items were added
            bool hasReset = this.contentFits;

            // Create items while the content still fits
            while(contentFits && newElements > 0)
            {
                itemPool.Get<Transform>();
                --newElements;
                UpdateContentFits();
            }

            if (hasReset)
            {
                contentMaxItemCount = adapter.ChildCount + 2;
            }

            // Example: cap 7, 5 views and 4 new items leave room for only 2 more.
            newElements = Mathf.Min(newElements, contentMaxItemCount - adapter.ChildCount);
            for (int i = 0; i < newElements; ++i)
            {
                itemPool.Get<Transform>();
            }
        }

        UpdateContentFits();

        if(contentFits)
        {
            // Going back scrolling movement
            startIndex = 0;
        }

        // Update item placement
        if (!loop)
        {
            // Check if we have seen all the data
            if (endIndex >= adapter.DataCount && startIndex > 0)
            {
                startIndex -= endIndex + 1 - adapter.DataCount;
                startIndex = Mathf.Max(startIndex, 0);
            }
        }

        if(adapter.DataCount > 0)
        {
            // Indices wrap modulo DataCount, and endIndex ends on the last one bound.
            for(int i = 0, index = startIndex; i < adapter.ChildCount; ++i)
            {
                adapter.SetView(index, adapter.GetView(i));
                endIndex = index;
                index = (index + 1) % adapter.DataCount;
            }
        }

        if(contentFits)
        {
            // If content fits now, return to top
            LayoutRebuilder.ForceRebuildLayoutImmediate(content);
            // Content that fits needs no offset, so it is returned to its origin.
            SetContentAnchoredPosition(Vector2.zero);
        }
    }

    private Canvas canvas;
    public Canvas Canvas
    {
        get
        {
            return canvas;
        }
    }

    private RectTransform rectTransform;
    protected override void Awake()
    {
        base.Awake();
        rectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
    }

    /// <summary>
    /// Divides the pointer's screen position by the canvas scale factor, giving canvas units
    /// comparable with CalculateRect.
    /// </summary>
    public Vector2 GetCalculatedPoint(PointerEventData eventData)
    {
        return new Vector2(eventData.position.x / canvas.scaleFactor, eventData.position.y / canvas.scaleFactor);
    }

    public bool ContainsPoint(PointerEventData eventData)
    {
        Rect cornersRect = CalculateRect();
        return ContainsPoint(eventData, cornersRect);
    }

    public bool ContainsPoint(PointerEventData eventData, Rect area)
    {
        return area.Contains(GetCalculatedPoint(eventData));
    }

    public Rect CalculateRect()
    {
        Vector3[] cornersArray = new Vector3[4];
        rectTransform.GetWorldCorners(cornersArray);
        return CalculateRect(cornersArray);
    }

    /// <summary>
    /// Uses corners 0 and 2. For canvases not in overlay mode, those world positions are first
    /// projected to screen through the canvas camera. All values are then divided by the scale
    /// factor.
    /// </summary>
    public Rect CalculateRect(Vector3[] cornersArray)
    {
        Vector3 topLeft = cornersArray[0];
        Vector3 bottomRight = cornersArray[2];

        if (!canvas.renderMode.Equals(RenderMode.ScreenSpaceOverlay))
        {
            topLeft = canvas.worldCamera.WorldToScreenPoint(cornersArray[0]);
            bottomRight = canvas.worldCamera.WorldToScreenPoint(cornersArray[2]);
        }

        return new Rect(topLeft.x / canvas.scaleFactor, topLeft.y / canvas.scaleFactor, (bottomRight.x - topLeft.x) / canvas.scaleFactor, (bottomRight.y - topLeft.y) / canvas.scaleFactor);
    }
}
