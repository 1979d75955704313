/*
 * Cycles through a serialized list of animated windows, one transition at a time. Previous and
 * Next refuse to start while any listed window is still animating. Otherwise they let GetIndexes
 * step the shared currentIndex with wrap-around and hand the old and new windows to the DoPrevious
 * or DoNext override, which each subclass maps onto one transition method. Index lets callers move
 * the cursor without animating.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;

public abstract class TransitionBaseGroup : MonoBehaviour
{
    #region Variables

    [SerializeField]
    protected List<UIAnimatedWindow> windows = null;

    [SerializeField]
    protected Ease sourceEase = Ease.OutQuad;
    [SerializeField]
    protected Ease destinationEase = Ease.InQuad;

    
    /// <summary>
    /// Index of the window treated as shown; it starts at 0 and is changed only by GetIndexes and
    /// the Index setter, which does no range check, so an out-of-range value makes the next
    /// windows[source] lookup throw.
    /// </summary>
    private int currentIndex;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the list of managed windows.
    /// </summary>
    public List<UIAnimatedWindow> Windows { get { return windows; } }

    /// <summary>
    /// Sets the ease for source transition window.
    /// </summary>
    public Ease SourceEase { set { sourceEase = value; } }

    /// <summary>
    /// Sets the ease for destination transition window.
    /// </summary>
    public Ease DestinationEase { set { destinationEase = value; } }

    /// <summary>
    /// Sets the current index.
    /// </summary>
    public int Index { set { currentIndex = value; } }

    #endregion

    #region Functions

    /// <summary>
    /// Handles the 'Awake' event.
    /// </summary>
    private void Awake()
    {
        // Activates every listed window's GameObject up front; a null windows list throws here and
        // in isBusy.
        windows.ForEach( w => w.gameObject.SetActive( true ) );
    }


    protected abstract void DoPrevious( UIAnimatedWindow source, UIAnimatedWindow destination );
    protected abstract void DoNext( UIAnimatedWindow source, UIAnimatedWindow destination );

    /// <summary>
    /// True while any listed window reports IsAnimating; a transition hides one window and shows
    /// another, so this blocks new requests until both finish.
    /// </summary>
    protected bool isBusy { get { return windows.Any( w => w.IsAnimating ); } }

    #endregion

    #region Public Functions

    public void Previous()
    {
        // A request made while busy is dropped, not queued, and currentIndex stays untouched.
        if ( isBusy )
            return;

        int source, destination;
        // Must run before the lookups: it returns the current index as source and advances
        // currentIndex to become the destination.
        GetIndexes( out source, out destination, false );
        var sourceWindow = windows[source];
        var destinationWindow = windows[destination];
        DoPrevious( sourceWindow, destinationWindow );
    }

    public void Next()
    {
        if ( isBusy )
            return;

        int source, destination;
        GetIndexes( out source, out destination, true );
        var sourceWindow = windows[source];
        var destinationWindow = windows[destination];
        DoNext( sourceWindow, destinationWindow );
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Example with 3 windows: currentIndex 2 forward gives source 2 and destination 0;
    /// currentIndex 0 backward gives source 0 and destination 2. With one window both are 0, so the
    /// same window is hidden and shown. An empty list makes windows[source] throw.
    /// </summary>
    protected void GetIndexes( out int sourceIndex, out int destinationIndex, bool forward )
    {
        sourceIndex = currentIndex;

        if ( !forward )
        {
            currentIndex--;

            if ( currentIndex < 0 )
                currentIndex = windows.Count - 1;
        }
        else
        {
            currentIndex++;

            if ( currentIndex >= windows.Count )
                currentIndex = 0;
        }

        destinationIndex = currentIndex;
    }

    #endregion
}
