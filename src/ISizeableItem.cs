/*
 * Exposes an item's two-dimensional size as a read-only Vector2.
 */
using UnityEngine;

public interface ISizeableItem {
    Vector2 Size { get; }
}
