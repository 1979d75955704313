/*
 * An item that shows itself in a BetterScrollRect; T needs a parameterless constructor.
 */
using UnityEngine;

public interface IBetterScrollRectCursorItem<T> where T : class, new() {
    void Show(BetterScrollRect scrollRect);
}
